using UnityEngine;

public class BobcatLeverHack : MonoBehaviour {

	static float pushForce = 5000;
	
	void OnTriggerStay2D(Collider2D other)
	{
		Mover mover = other.GetComponent<Mover>();
		// Only a collider with a Mover is pushed, and only while it is airborne.
		if (mover && !mover.Grounded)
		{
			mover.AddAdditionalForce(transform.right * pushForce * Time.fixedDeltaTime);
		}
	}
}
