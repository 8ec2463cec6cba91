using UnityEngine;

/// <summary>
/// Lets the ninja cut a rope: hitting this piece during an attack frees its hinge, so the rope
/// parts here. RopeCreator puts one on every hanging piece but not on the fixed ends.
/// </summary>
public class RopeBreak : MonoBehaviour
{
	void OnCollisionEnter2D (Collision2D collision)
	{
		Ninja ninja = collision.gameObject.GetComponent<Ninja>();
		if (!ninja || !ninja.AttackInProgress)
			return;

		HingeJoint2D hingeJoint = GetComponent<HingeJoint2D>();
		if (hingeJoint)
			hingeJoint.enabled = false;

		// A piece is cut only once.
		Destroy(this);
	}
}
