using UnityEngine;

/// <summary>
/// Eases the object's right axis round to the direction of its Rigidbody2D's velocity. A flipped
/// object is mirrored, so it turns the same way with its sprite the right side up.
/// </summary>
public class LerpRotationToVelocity : MonoBehaviour
{
	static float rotationSpeed = 10f;

	public bool flip;

	void FixedUpdate ()
	{
		Vector2 velocity = GetComponent<Rigidbody2D>().velocity;

		// Zero velocity gives no direction to face.
		if (velocity.magnitude <= 0f)
			return;

		// The up that puts right along the velocity: turned a quarter left, or right when mirrored.
		Vector3 up = flip ? new Vector3(velocity.y, -velocity.x) : new Vector3(-velocity.y, velocity.x);
		Quaternion targetRotation = Helpers.LookRotation(up, !flip);

		transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, rotationSpeed * Time.fixedDeltaTime);
	}
}
