/*
 * Moves an orthographic camera after a target each physics step, smoothing Y (and optionally X)
 * with SmoothDamp and leading the target by its Rigidbody2D velocity. FixedUpdate applies zoom
 * first, then runs exactly one mode in priority order: exit motion, a hit-effect bounce, or normal
 * following plus shake. Awake stores the tuned follow values, which Reset and ResetForContinue
 * restore; ChangeTarget, Shake, ApplyHitEffect and ActivateExitCamera switch behaviour from
 * outside.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public float yOffset = 2;
	public float ySpring = .2f;
	public float yFollowSmoothTime = .2f;
	public float ySmoothReturnSpeed = 1f;

	public float xSpring = .2f;
	public float xFollowSmoothTime = .2f;
	public float exitXLerpSpeed = 4;

	public CurveTicker exitYMotion;
	public CurveTicker hitEffectMotion;

	[HideInInspector]
	public float targetZoomSize;
	[HideInInspector]
	public float zoomLerpSpeed;
	[HideInInspector]
	public float zoomStopThreshold = .005f;
	private float cameraZoomReturnSpeed = 2f;
	public float sizeResetSpeed = 10;

	[HideInInspector]
	public bool followOn = true;
	
	private Transform followTarget;
	public float shakeMultiplier;
	
	private float yVelocity;
	private float xVelocity;
	private float startYFollowSmoothTime;
	private float startYOffset;

	private float shakeAmount = 0f;

	private float startXSpring;
	private float startXFollowSmoothTime;

	private bool useXSPring = false;
	private bool exit = false;

	private Vector3? hitEffectPosition;

	private float startZoomSize;
	
	void Awake () 
	{
		startYFollowSmoothTime = yFollowSmoothTime;
		startYOffset = yOffset;
		startXSpring = xSpring;
		startXFollowSmoothTime = xFollowSmoothTime;
		
		followTarget = GameObject.FindGameObjectWithTag("Player").transform;
		transform.position  = new Vector3(followTarget.position.x, followTarget.position.y + yOffset, transform.position.z);
		// The reset size and the zoom target both start at the scene's camera size, so HandleZoom
		// does nothing until ChangeCameraSize is called.
		startZoomSize = targetZoomSize = Camera.main.orthographicSize;
	}
	
	public void ChangeCameraSize(float newSize, float zoomSpeed)
	{
		targetZoomSize = newSize;
		zoomLerpSpeed = zoomSpeed;
	}
	
	public void ResetZoom()
	{
		ChangeCameraSize(startZoomSize, sizeResetSpeed);
	}
	
	void HandleZoom ()
	{
		if (Mathf.Abs(Camera.main.orthographicSize - targetZoomSize) < zoomStopThreshold)
		{
			return;
		}
		
		// Lerp factor is zoomLerpSpeed times the physics step, e.g. 10 * 0.02 = 0.2, so size 5
		// heading to 8 becomes 5.6; within zoomStopThreshold it snaps exactly to the target.
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, targetZoomSize, zoomLerpSpeed * Time.fixedDeltaTime); 
		
		if (Mathf.Abs(Camera.main.orthographicSize - targetZoomSize) < zoomStopThreshold)
		{
			Camera.main.orthographicSize = targetZoomSize;
		}
	}	
	
	public void ResetForContinue()
	{
		followOn = true;
		xSpring = startXSpring;
		xFollowSmoothTime = startXFollowSmoothTime;
		yFollowSmoothTime = startYFollowSmoothTime;
		useXSPring = false;
		// After a continue, the camera follows the Ninja's deathSpot rather than the player
		// transform.
		followTarget = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>().deathSpot.transform;
	}
	
	public void Reset(bool resetPosition = true)
	{
		xSpring = startXSpring;
		xFollowSmoothTime = startXFollowSmoothTime;
		yFollowSmoothTime = startYFollowSmoothTime;
		yOffset = startYOffset;
		followTarget = GameObject.FindGameObjectWithTag("Player").transform;
		if (resetPosition)
		{
			transform.position = new Vector3(followTarget.position.x, followTarget.position.y + yOffset, transform.position.z);
		}
		useXSPring = false;
	}
	
	public void ActivateExitCamera()
	{
		exit = true;
	}

	void FixedUpdate ()
	{
		HandleZoom();
		
		// Zoom runs before this check, so size changes still finish while following is off or the
		// target is gone.
		if (!followTarget || !followOn)
		{
			return;	
		}
		
		if (exit)
		{
			HandleExitCamera();
			return;
		}

		if (HandleHitEffect())
		{
			return;
		}
		
		ReturnYSmoothTime();
		float targetX = followTarget.position.x;
		
		// Without the X spring, X locks exactly to the target; with it, X is damped toward a point
		// ahead of the target by velocity.x times xSpring.
		if (useXSPring)
		{
			float targetXSpr = followTarget.position.x + XSpringAmount();
			targetX = Mathf.SmoothDamp(transform.position.x, targetXSpr, ref xVelocity, xFollowSmoothTime);
		}
		
		// Example: target y 0, yOffset 2, velocity.y -5 and ySpring 0.2 give a target y of 1, so
		// the view leads a falling target downward.
		float targetY = followTarget.position.y + yOffset + YSpringAmount();
		
		float targetYNew = Mathf.SmoothDamp(transform.position.y, targetY, ref yVelocity, yFollowSmoothTime); 
		transform.position = new Vector3(targetX, targetYNew, transform.position.z);
			
		HandleShake();
	}

	bool HandleHitEffect ()
	{
		if (!hitEffectPosition.HasValue)
		{
			return false;
		}

		// The camera holds the position stored by ApplyHitEffect, offset vertically by the curve;
		// once the ticker reports Off, the stored position is cleared and following resumes the
		// next step.
		transform.position = hitEffectPosition.Value + hitEffectMotion.Value * Vector3.up;
		if (hitEffectMotion.Off)
		{
			hitEffectPosition = null;
		}
		hitEffectMotion.Tick();
		return true;
	}

	void HandleExitCamera ()
	{
		GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, 8,
		                                                           cameraZoomReturnSpeed * Time.fixedDeltaTime);
	
		Vector3 target = new Vector3(followTarget.position.x, followTarget.position.y + exitYMotion.Value, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, target, exitXLerpSpeed * Time.fixedDeltaTime);
		exitYMotion.Tick();
		// When the exit curve finishes, the component disables itself, which stops all FixedUpdate
		// work including zoom.
		if (exitYMotion.Off)
		{
			enabled = false;
		}
	}

	public void ApplyHitEffect()
	{
		hitEffectPosition = transform.position;
		hitEffectMotion.ResetMotion();
	}
	
	void HandleShake()
	{
		if (shakeAmount == 0f)
		{
			return;
		}	
		
		Vector3 shakeDelta = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
		transform.position += shakeDelta;
		// Each step scales the amplitude by shakeMultiplier, so a value below 1 makes the shake
		// decay; StopShake zeroes it after the Invoke duration.
		shakeAmount *= shakeMultiplier;
	}
	
	void ReturnYSmoothTime ()
	{	
		if (yFollowSmoothTime == startYFollowSmoothTime)
		{
			return;
		}
		
		yFollowSmoothTime = Mathf.Lerp(yFollowSmoothTime, startYFollowSmoothTime, ySmoothReturnSpeed * Time.fixedDeltaTime);
		
		// The last 0.05 of the gap is snapped so the early-return equality check above matches.
		if (Mathf.Abs(yFollowSmoothTime - startYFollowSmoothTime) < .05f)
		{
			yFollowSmoothTime = startYFollowSmoothTime;
		}
	}
	
	public void ChangeTarget(Transform target, bool xSpring = true)
	{
		// The xSpring parameter hides the field of the same name and only switches the X spring on
		// or off.
		useXSPring = xSpring;
		followTarget = target;	
	}
	
	float YSpringAmount ()
	{
		if (!followTarget || !followTarget.GetComponent<Rigidbody2D>())
		{
			return 0f;			
		}
		
		float yVelocity = followTarget.GetComponent<Rigidbody2D>().velocity.y;
		return yVelocity * ySpring;
	}
	
	float XSpringAmount ()
	{
		if (!followTarget || !followTarget.GetComponent<Rigidbody2D>())
		{
			return 0f;			
		}
		
		float xVelocity = followTarget.GetComponent<Rigidbody2D>().velocity.x;
		return xVelocity * xSpring;
	}
	
	public void Shake(float amount, float duration)
	{
		shakeAmount = amount;
		Invoke("StopShake", duration);
	}
	
	void StopShake ()
	{
		shakeAmount = 0f;	
	}
}
