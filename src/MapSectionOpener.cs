/*
 * Opens one map section and closes another in step with the scroll animation. Activate restarts
 * every scroll mover's motion, stores the two sections, and enables this component and the input
 * blocker. FixedUpdate waits until the piece hider reports opening, swaps the sections once and
 * disables itself. The shop character returns to its scene position only when the opened section
 * has a Shop; otherwise it is parked at this object's position, as Awake also does.
 */
using UnityEngine;

public class MapSectionOpener : MonoBehaviour
{
	public Transform shopNinja;
	
	private GameObject sectionToOpen;
	private GameObject sectionToClose;
	public MapInputBlocker mapInputBlocker;
	public MapPieceHider mapPieceHider;
	public PlatformMover[] scrollMovers;
	
	private Vector3 shopNinjaStartPosition;
	
	private void Awake()
	{
		shopNinjaStartPosition = shopNinja.position;
		shopNinja.position = transform.position;
	}
	
	private void FixedUpdate()
	{
		if(mapPieceHider.CurrentState != MapPieceHider.State.opening)
		{
			return;
		}
		
		sectionToOpen.gameObject.SetActive(true);
		sectionToClose.gameObject.SetActive(false);
		
		if(sectionToOpen.GetComponent<Shop>())
		{
			shopNinja.position = shopNinjaStartPosition;
		}
		else
		{
			shopNinja.position = transform.position;
		}

		enabled = false;
	}
	
	public void Activate(GameObject openingObject, GameObject closingObject)
	{
		for(int i = 0; i < scrollMovers.Length; i++)
		{
			PlatformMover scroller = scrollMovers[i];
			scroller.motion.ResetMotion();
			scroller.ActivateOpen();
		}
		
		sectionToOpen = openingObject;
		sectionToClose = closingObject;
		enabled = true;
		mapInputBlocker.Activate();
	}
}
