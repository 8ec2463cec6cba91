/*
 * Calls NextMode on a Bobcat found on the topmost parent of anything entering this trigger.
 */
using UnityEngine;

public class BobcatFlipper : MonoBehaviour 
{

	void OnTriggerEnter2D(Collider2D other)
	{
		
		Bobcat bobcat = Helpers.HighestParent(other.transform).GetComponent<Bobcat>();
		if (bobcat)
		{
			bobcat.NextMode();			
		}
	}
}
