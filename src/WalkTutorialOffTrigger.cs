/*
 * On any 2D trigger entry, dismisses the walk tutorial once.
 */
using UnityEngine;

public class WalkTutorialOffTrigger : MonoBehaviour 
{
	public WalkTutorial target;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		target.Die();
		Destroy(this);
	}
}
