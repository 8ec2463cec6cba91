/*
 * A projectile that first slows down and spins as an intro. Once its speed falls to the threshold,
 * it steers toward the player with capped speed and turns to face them. WakeUp resets it for
 * reuse. Disappear blows it up and calls ResetForPool two seconds later. Hitting any collider
 * except the ignored enemy's goes to base handling and stops updates.
 */
using UnityEngine;

public class HeatSeeker : BasicProjectile {
	public float acceleration;
	public float maxSpeed;
	public float introRotationSpeed;
	public float introDeacceleration;
	public float thresholdForChase;
	public float rotationSpeed;
	public Enemy ignoreTarget;
	
	private Ninja ninja;
	private bool chasing;
	private float introRotation;

	void Awake() {
		// Saved here because HandleIntro decays introRotationSpeed each step; WakeUp restores it.
		introRotation = introRotationSpeed;
	}

	void Start() {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	void FixedUpdate() {
		if (chasing) {
			HandleChasing();
		}
		else {
			HandleIntro();
		}
	}

	private void HandleIntro() {
		// The factor applies every step: at 0.9, speed is 81% after two steps, and the spin decays
		// the same way.
		GetComponent<Rigidbody2D>().velocity *= introDeacceleration;
		transform.Rotate(Vector3.forward * introRotationSpeed);
		introRotationSpeed *= introDeacceleration;
		if (GetComponent<Rigidbody2D>().velocity.magnitude <= thresholdForChase) {
			chasing = true;
		}
	}

	protected override void OnTriggerEnter2D(Collider2D other) {
		if (ignoreTarget && other == ignoreTarget.GetComponent<Collider2D>()) {
			return;
		}
		base.OnTriggerEnter2D(other);
		enabled = false;
		// Drops pending invokes on this component, such as a scheduled ResetForPool.
		CancelInvoke();
	}

	private void HandleChasing() {
		Vector3 direction = (ninja.transform.position - transform.position).normalized;
		GetComponent<Rigidbody2D>().AddForce(direction * acceleration * Time.fixedDeltaTime);
		if (GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed) {
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * maxSpeed;
		}
		// The direction turned a quarter turn counterclockwise is what the rotation is built from.
		Vector3 fakeout = new Vector3(-direction.y, direction.x);
		Quaternion rot = Helpers.LookRotation(fakeout, true);
		// Eases toward the target angle at rotationSpeed per second instead of snapping to it.
		float rotation = Mathf.LerpAngle(transform.eulerAngles.z, rot.eulerAngles.z, rotationSpeed * Time.fixedDeltaTime);
		transform.eulerAngles = new Vector3(0, 0, rotation);
	}

	public override void WakeUp() {
		enabled = true;
		chasing = false;
		introRotationSpeed = introRotation;
		base.WakeUp();
	}
	
	public override void Disappear() {
		BlowUp();
		Invoke("ResetForPool", 2);
	}
}
