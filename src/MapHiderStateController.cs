/*
 * Each physics step maps the PlatformMover's motion onto a MapPieceHider state. The state is idle
 * while the motion is off, opening once its time reaches openingTime, and closing before that.
 */
using UnityEngine;

public class MapHiderStateController : MonoBehaviour
{
	public float openingTime;
	private MapPieceHider mapPieceHider;
	
	private PlatformMover platformMover;
	
	private void Start()
	{
		mapPieceHider = GetComponent<MapPieceHider>();
		platformMover = GetComponent<PlatformMover>();
	}
	
	private void FixedUpdate()
	{
		MapPieceHider.State newState = MapPieceHider.State.idle;
		if(platformMover.motion.Off == false)
		{
			newState = platformMover.motion.MotionTime >= openingTime ? 
				MapPieceHider.State.opening : MapPieceHider.State.closing;
		}
		mapPieceHider.SetState(newState);
	}
}
