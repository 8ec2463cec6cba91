/*
 * Plays a squash-and-recover intro. Reset shrinks local scale by introXScale and introYScale,
 * turns off the collider, Mover and floor detector, and restarts the timer of 0.2 plus
 * additionalDelay seconds. Each physics step then eases scale back toward the scale captured in
 * Awake. When the timer fires, scale snaps back exactly, those items are switched on again, and
 * the component disables itself until the next Reset.
 */
using UnityEngine;

public class PipeIntro : MonoBehaviour 
{
	Vector3 startScale;
	public float introXScale = 0.7f;
	public float introYScale = 0.9f;
	Timer activationTimer;
	static float activationDelay = 0.2f;
	public float launchForce;
	FloorDetector floorDetector;
	public float additionalDelay;
	static float scaleReturnSpeed = 10f;
	public RotateBottomToVelocity rotateBottomToVelocity;

	void Awake()
	{
		floorDetector = GetComponentInChildren<FloorDetector>();
		startScale = transform.localScale;
		activationTimer = new Timer(activationDelay + additionalDelay, false);
	}
	
	void FixedUpdate () 
	{
		HandleLaunch();		
	}
	
	void HandleLaunch()
	{
		// Lerp with t = 10 × fixedDeltaTime: at 0.02-second steps, each step closes 20% of the
		// remaining gap.
		transform.localScale = Vector3.Lerp(transform.localScale, startScale, scaleReturnSpeed * Time.fixedDeltaTime);
		if(activationTimer.FixedTick())
		{
			transform.localScale = startScale;
			ToggleDelayItems(true);
			enabled = false; // its job is done
		}
	}
	
	protected virtual void ToggleDelayItems(bool activated)
	{
		GetComponent<Collider2D>().enabled = activated;
		GetComponent<Mover>().enabled = activated;
		floorDetector.gameObject.SetActive(activated);
	}
	
	public void Reset()
	{
		ToggleDelayItems(false);
		// Multiplies the current scale, so a Reset before recovery finishes compounds the squash.
		transform.localScale = new Vector3(transform.localScale.x * introXScale, transform.localScale.y * introYScale, transform.localScale.z);
		activationTimer = new Timer(activationDelay + additionalDelay, false);
		rotateBottomToVelocity.Reset();
		enabled = true;
	}
}
