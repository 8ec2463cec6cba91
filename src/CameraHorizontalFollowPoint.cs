/*
 * While the player's Ninja is inside this trigger, each physics step chooses the camera target:
 * either the Ninja or a follow point. In leftSide or rightSide mode, the camera goes back to the
 * Ninja once he is at or past the point on that side. Otherwise it tracks the point. Entering sets
 * the following flag, and exit clears it.
 */
using UnityEngine;


public class CameraHorizontalFollowPoint : MonoBehaviour {
	public enum Mode {leftSide,center,rightSide};

	public Mode mode = Mode.rightSide;
	public Transform followObject;
	
	Ninja ninja;
	CameraFollow cameraFollow;

	bool following;

	void Start () {
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
		cameraFollow = Camera.main.GetComponent<CameraFollow> ();
	}

	void FixedUpdate () {
		if (!following) {
			return;
		}
		if (mode == Mode.leftSide && ninja.transform.position.x <= followObject.position.x) {
			cameraFollow.ChangeTarget (ninja.transform, true);
			return;
		}
		if (mode == Mode.rightSide && ninja.transform.position.x >= followObject.position.x) {
			cameraFollow.ChangeTarget (ninja.transform, true);
			return;
		}

		cameraFollow.ChangeTarget (followObject, true);
		if (mode != Mode.center) {
			// Copying the Ninja's y keeps the camera following him vertically while x stays fixed;
			// center mode leaves the point where it is.
			followObject.position = new Vector3 (followObject.position.x, ninja.transform.position.y, followObject.position.z);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!other.GetComponent<Ninja> ()) return;
		following = true;
	}

	/// <summary>
	/// The ninja leaving the zone always restores him as camera target.
	/// </summary>
	void OnTriggerExit2D(Collider2D other) {
		if (!other.GetComponent<Ninja> ()) return;
		following = false;
		cameraFollow.ChangeTarget(ninja.transform, true);
	}
}
