/*
 * On activation, also makes the Rigidbody2D kinematic; deactivation leaves the body type as it is.
 */
using UnityEngine;

public class DumbPipeIntro : PipeIntro 
{
	protected override void ToggleDelayItems(bool activated)
	{
		base.ToggleDelayItems(activated);
		if(activated)
		{
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
	}
}
