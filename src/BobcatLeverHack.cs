using UnityEngine;

public class BobcatLeverHack : MonoBehaviour {

	static float pushForce = 5000;
	
	void OnTriggerStay2D(Collider2D other)
	{
		Mover mover = other.GetComponent<Mover>();
		// Assumes every overlapping collider has a Mover; the push applies only while it is
		// airborne.
		if (!mover.Grounded)
		{
			mover.AddAdditionalForce(transform.right * pushForce * Time.fixedDeltaTime);
		}
	}
}
