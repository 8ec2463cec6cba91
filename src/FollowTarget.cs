using UnityEngine;

/// <summary>
/// Keeps this object on the target's x and y after everything has moved each frame; its own depth
/// is kept. Does nothing without a target.
/// </summary>
public class FollowTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate ()
	{
		if (!target)
			return;

		transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
	}
}
