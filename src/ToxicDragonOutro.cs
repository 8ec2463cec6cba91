/*
 * When a collider whose parent holds a ToxicDragon enters, stops that dragon's velocity-driven
 * rotation, drops the torso bodies under gravity with their damage boxes off and plain colliders
 * on, and calls Pain. The parent transform is then eased each physics step toward the target
 * object's rotation.
 */
using UnityEngine;

public class ToxicDragonOutro : MonoBehaviour {

	public Transform targetRotationObject;
	public Rigidbody2D[] torsoBodys;
	public float headRotationSpeed = 1;

	private Transform head;

	void OnTriggerEnter2D (Collider2D other) {
		ToxicDragon toxicDragon = null;
		if (other.transform.parent) {
			toxicDragon = other.transform.parent.GetComponent<ToxicDragon>();
		}
		if (!toxicDragon) {
			return;
		}
		head = other.transform.parent;
		toxicDragon.GetComponent<LerpRotationToVelocity>().enabled = false;
		for (int i = 0; i < torsoBodys.Length; i ++) {
			Rigidbody2D body = torsoBodys[i];
			body.gravityScale = 1;
			body.GetComponentInChildren<NinjaDamageBox>().GetComponent<Collider2D>().enabled = false;
			body.GetComponent<Collider2D>().enabled = true;
		}
		toxicDragon.Pain();
	}

	void FixedUpdate () {
		if (!head) return;
		head.rotation = Quaternion.Lerp(head.rotation, targetRotationObject.rotation, Time.fixedDeltaTime * headRotationSpeed);
	}
}
