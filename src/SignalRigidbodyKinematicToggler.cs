/*
 * Flips the attached Rigidbody2D between kinematic and dynamic on signal, only once when oneHit is
 * set.
 */
using UnityEngine;

public class SignalRigidbodyKinematicToggler : MonoBehaviour
{
	public bool oneHit = true;
	private bool used;

	[Signal]
	void ToggleRigidbody()
	{
		if (used)
			return;
		
		GetComponent<Rigidbody2D>().isKinematic = !GetComponent<Rigidbody2D>().isKinematic;
		
		if (oneHit)
			used = true;
	}
}
