/*
 * Drives a boss fist through aiming and hitting. StartAiming places the fist at a room's up attack
 * point and resets its rotation. In aim mode each physics step eases the fist toward a point
 * hitHeight above the room, at the player's x, and the "Hit" trigger fires after aimTime.
 * StartSideAttack places the fist, flips it and plays "Side Hit", while SpawnFromPipes and
 * EndSideAttack pass on to the cockpit.
 */
using UnityEngine;

public class CoreFist : MonoBehaviour {
	public enum Mode {intro, aim, hit}
	public Animator fistAnimator;
	Ninja ninja;
	float xOffsetToFist;
	public CoreFist.Mode mode;
	public CoreCockpit cockpit;
	int roomIndex;
	Quaternion startRotation;
	public CoreRoom targetRoom;
	public float aimSpeed = 1;
	public float aimTime = 2;
	public float hitTime = 2;
	public float hitHeight = 5;
	
	void Awake () {
		startRotation = transform.rotation;
	}
	
	void Start () {
		// The scene must contain an object tagged "Player" that has a Ninja component.
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}

	public void StartAiming (CoreRoom room) {
		targetRoom = room;
		transform.position = room.upAttackPoint.position;
		transform.rotation = startRotation;
		mode = CoreFist.Mode.aim;
		Invoke ("StartHitting", aimTime);
	}
	
	void StartHitting () {
		fistAnimator.SetTrigger ("Hit");
	}
	
	void FixedUpdate () {
		if (mode == CoreFist.Mode.aim)
			HandleAiming ();
	}
	
	void HandleAiming () {
		Vector3 targetPoint = new Vector3 (ninja.transform.position.x, targetRoom.transform.position.y + hitHeight);
		// The lerp factor is aimSpeed times the step length: with aimSpeed 1 and a 0.02 second
		// step, the fist covers 2% of the remaining gap each step, so it slows as it nears the
		// target.
		transform.position = Vector3.Lerp (transform.position, targetPoint, aimSpeed * Time.fixedDeltaTime);
	}
	
	public void SpawnFromPipes () {
		cockpit.SpawnFromPipes ();
		roomIndex ++;
	}
	
	public void StartSideAttack (Vector3 startPoint) {
		mode = CoreFist.Mode.hit;
		transform.position = startPoint;
		Quaternion rotation = Helpers.LookRotation (Vector3.right, true);
		// If the starting yaw is under 100 degrees, the yaw becomes 180; after that the x angle is
		// always set to 180.
		if (startRotation.eulerAngles.y < 100) {
			rotation.eulerAngles = new Vector3 (rotation.eulerAngles.x, 180, rotation.eulerAngles.z);
		} 
		rotation.eulerAngles = new Vector3 (180, rotation.eulerAngles.y, rotation.eulerAngles.z);
		transform.rotation = rotation;
		fistAnimator.SetTrigger ("Side Hit");
	}

	public void EndSideAttack () {
		cockpit.EndSideAttack ();
	}
	
	public void StopAiming () {
		mode = CoreFist.Mode.hit;
	}
}
