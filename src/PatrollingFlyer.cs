/*
 * Flying enemy that hovers around the position recorded at wake-up. Every physics step it adds an
 * x offset and a y offset read from two curve tickers. Instances without a pool wake themselves in
 * Start. RandomizeStartPosition jumps both curves to a random time within the x curve's length.
 * Being attacked fires the death animation.
 */
using UnityEngine;

public class PatrollingFlyer : Enemy {

	public CurveTicker xMotion;
	public CurveTicker yMotion;
	public IntroScale introScale;
	public bool randomizeStartPosition = true;

	private Vector3 startPosition;

	public override void Start () {
		base.Start();
		if (!pool) {
			WakeUp ();
		}
	}
	
	public override void WakeUp () {
		base.WakeUp();
		startPosition  = transform.position;
		xMotion.ResetMotion ();
		yMotion.ResetMotion ();
		introScale.Reset ();
	}

	public void RandomizeStartPosition () {
		// Both tickers get the same time so the x and y motion stay in step with each other.
		float time = Random.Range (0, xMotion.MaxTime);
		xMotion.SetTime (time);
		yMotion.SetTime (time);
		Move ();
	}

	void FixedUpdate () {
		Move ();
	}

	void Move () {
		Vector3 xOffset = Vector3.right * OffsetAmount (xMotion);
		Vector3 yOffset = Vector3.up * OffsetAmount (yMotion);
		transform.position = startPosition + xOffset + yOffset;
	}

	float OffsetAmount (CurveTicker ticker) {
		// The value is read before ticking, so the first Move after a reset uses the curve's value
		// at its current time.
		float offset = ticker.Value;
		ticker.Tick ();
		return offset;
	}

	public override void GetAttacked () {
		base.GetAttacked ();
		animator.SetTrigger ("Die");
	}
}
