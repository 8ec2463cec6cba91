/*
 * Stretchy arm between a start point and a moving end. WakeUp detaches the arm, its end and the
 * connection mask from their parents, records the start and arms the spikes after colliderDelay.
 * Each physics step the end either follows the hand's connection point or slides back toward the
 * start along a curve. The arm is then centered between start and end, scaled on y to their
 * distance, and its texture parts are tiled to match. When the return curve ends, the component
 * disables itself and tells the hand.
 */
using UnityEngine;

public class SlimeArm : MonoBehaviour {

	public Animator animator;
	public Transform handConnection;
	public Transform armEnd;
	public Transform connectionMask;
	public Transform connectionMaskPosition;

	private Vector3 returnVector;
	private Vector3 startPosition;
	public CurveTicker returnMotion;
	public SlimeHand slimeHand;
	public float returnDistanceFactor = 1f;
	public SlimeArmPart[] slimeArms;
	public float armTilingFactor = 1f;
	public float colliderDelay;
	private float defaultReturnTimeScale;
	public bool retreat;
	private Vector3 startLocalPosition;
	public Spikes spikes;
	private Ninja ninja;

	private void Awake () {
		startLocalPosition = transform.localPosition;
		defaultReturnTimeScale = returnMotion.timeScale;
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent <Ninja> ();
	}

	void FixedUpdate () {
		// While the spikes are still off and the ninja targets the hand, the pending spike enable
		// is cancelled so the spikes stay off.
		if (!spikes.GetComponent<Collider2D> ().enabled && ninja.AttackTarget == slimeHand.transform) {
			CancelInvoke ("EnableSpikes");
		}

		if (!retreat) {
			HandleAttack ();
		} else {
			HandleRetreat ();
		}
		HandleStreching ();
		HandleConnectionMask ();
	}

	void HandleConnectionMask () {
		connectionMask.position = connectionMaskPosition.position;
		connectionMask.rotation = connectionMaskPosition.rotation;
	}

	void HandleRetreat () {
		// A curve value of 1 puts the end where the retreat began, and 0 puts it at the start
		// point.
		armEnd.position = startPosition + returnVector * returnMotion.Value;
		returnMotion.Tick ();

		if (returnMotion.Off) {
			Stop ();
		}
	}

	void HandleAttack () {
		armEnd.position = handConnection.position;
	}

	void HandleStreching () {
		// With start (0,0) and end (0,4) the arm sits at (0,2) and gets a y scale of 4.
		transform.position = (startPosition + armEnd.position) * 0.5f;
		float armLength = Vector3.Distance (startPosition, armEnd.position);
		transform.localScale = new Vector3 (transform.localScale.x, armLength, transform.localScale.z);
		for (int i = 0; i < slimeArms.Length; i++) {
			// Each part tiles its texture by length × armTilingFactor, e.g. 4 × 0.5 = 2 repeats.
			slimeArms [i].Animate (armLength * armTilingFactor);
		}
	}

	void Stop () {
		returnMotion.ResetMotion ();
		enabled = false;
		slimeHand.RetreatComplete ();
	}

	public void StartRetreat () {
		retreat = true;
		returnVector = armEnd.position - startPosition;
		// Dividing by the distance slows the curve for longer arms, e.g. default 1, factor 1,
		// distance 4 gives a time scale of 0.25.
		returnMotion.timeScale = defaultReturnTimeScale / (returnDistanceFactor * returnVector.magnitude);
	}

	public void WakeUp () {
		enabled = true;
		armEnd.position = handConnection.position;
		transform.localRotation = Quaternion.identity;
		transform.localPosition = startLocalPosition;
		// The local position is restored before unparenting, so the start is taken relative to the
		// old parent; afterwards the arm stays put while the hand moves.
		transform.parent = null;
		// The arm starts almost collapsed, at 0.1 on y.
		transform.localScale = new Vector3 (transform.localScale.x, 0.1f, transform.localScale.z);
		startPosition = transform.position;
		retreat = false;
		armEnd.parent = null;
		connectionMask.parent = null;
		spikes.GetComponent<Collider2D> ().enabled = false;
		// Cancelling first leaves at most one pending spike enable after repeated wake-ups.
		CancelInvoke ("EnableSpikes");
		Invoke ("EnableSpikes", colliderDelay);

		HandleConnectionMask ();
	}

	void EnableSpikes () {
		spikes.GetComponent<Collider2D> ().enabled = true;
	}

	public void ResetForPool () {
		// Undoes WakeUp's detaching. SlimeHand reparents the arm to itself before calling this.
		armEnd.parent = transform;
		connectionMask.parent = transform.parent;
	}

	public void SetRetreat (bool value) {
		retreat = value;
	}

	public void Die () {
		animator.SetTrigger ("Die");
		// The spikes go off and any pending enable is dropped, so a dead arm cannot turn them back
		// on.
		spikes.GetComponent<Collider2D> ().enabled = false;
		CancelInvoke ("EnableSpikes");
	}
}
