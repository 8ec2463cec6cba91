/*
 * Activate shows a blocking Image; on the first physics step where the map piece hider is idle,
 * the image is hidden and the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapInputBlocker : MonoBehaviour 
{
	public MapPieceHider mapPieceHider;
	
	private Image image;

	private void Start()
	{
		image = GetComponent<Image>();
	}
	
	private void FixedUpdate()
	{
		if(mapPieceHider.CurrentState == MapPieceHider.State.idle)
		{
            image.enabled = false;
            enabled = false;
		}
	}
	
	public void Activate()
	{
        enabled = true;
        image.enabled = true;
	}
}
