/*
 * Moves the map sideways under drag, fling and intro control. Move follows a drag directly but
 * drops any step that would carry an edge past the center point. UseVelocity starts a fling that
 * FixedUpdate applies and decays each step, braking harder when heading further out of bounds.
 * Once stopped out of bounds, the map eases back. An intro move set by IntroMoveTowards overrides
 * all of this until its curve ends.
 */
using UnityEngine;

public class MapBase : MonoBehaviour {
	
	public float speedFactor = 1;
	public float deacceleration;
	public float returnDeacceleration;
	public float returnSpeed;
	public float moveFactor = 1;
	public Transform leftEdge;
	public Transform rightEdge;
	public Transform center;
	public CurveTicker introMotion;
	public float introMoveSpeed = 3;
	private float speed;
	private Vector3 centerPosition;
	private Vector3 startPosition;
	/// <summary>
	/// Null when no intro move is running; FixedUpdate checks it first.
	/// </summary>
	private Vector3? introMoveVector;
	private bool moveWithVelocity;
	
	private bool OutOfBounds {
		get {
			return TooLeft || TooRight;
		}
	}
	
	private bool TooLeft {
		get {
			return leftEdge.position.x > centerPosition.x;
		}
	}
	
	private bool TooRight {
		get {
			return rightEdge.position.x < centerPosition.x;
		}
	}
	
	private void Start() {
		// The center point keeps this object's y and z, so the return lerp only changes x in
		// effect.
		centerPosition = new Vector3(center.position.x, transform.position.y, transform.position.z);
		startPosition = transform.position;
	}
	
	private void FixedUpdate() {
		if (introMoveVector != null) {
			HandleIntroMovement();
			return;
		}
		
		HandleBounds();
		
		if (speed == 0 || !moveWithVelocity)
			return;
		
		MoveWithVelocity();
		Deaccelerate();
	}
	
	private void HandleIntroMovement() {
		transform.position = startPosition + introMoveVector.Value * introMotion.Value;
		// Value is read before Tick, so each applied position uses the curve value from before
		// that step.
		if (introMotion.Off)
			introMoveVector = null;
		
		introMotion.Tick();
	}

	public void UseVelocity(float amount) {
		moveWithVelocity = true;
		speed = amount * speedFactor;
	}
	
	/// <summary>
	/// Shifts the map so the point at `position` lands on the center x: with center 0 and position
	/// x 5, the map moves 5 to the left.
	/// </summary>
	public void MoveToPosition(Vector3 position) {
		float distance = position.x - centerPosition.x;
		transform.position -= distance * Vector3.right;
	}
	
	public void IntroMoveTowards(Vector3 position) {
		float distance = position.x - centerPosition.x;
		introMoveVector = -distance * Vector3.right;
	}
	
	public void Move(float amount) {
		moveWithVelocity = false;
		Vector3 position = transform.position + amount * moveFactor * Vector3.right;
		float distance = position.x - transform.position.x;
		
		// A step that would carry either edge past the center is dropped whole, not clamped.
		if (leftEdge.position.x + distance > centerPosition.x) 
			return;
		if (rightEdge.position.x + distance < centerPosition.x)
			return;
		
		transform.position = position;
	}
	
	private void MoveWithVelocity() {
		transform.position += Vector3.right * speed;
	}
	
	private void HandleBounds() {
		// Applies only after a fling has fully stopped, easing by a fraction of the gap each step.
		if (OutOfBounds && speed == 0f) {
			transform.position = Vector3.Lerp(transform.position, centerPosition, returnSpeed * Time.fixedDeltaTime);
		}
	}
	
	private void Deaccelerate() {
		float previousSpeed = speed;
		
		// A speed that carries the map further out of bounds is braked with returnDeacceleration.
		bool changeDeaccelerationAcceleration = (TooLeft && speed > 0) || (TooRight && speed < 0);
		float deaccelerationValue = changeDeaccelerationAcceleration ? returnDeacceleration : deacceleration;
		float sign = -Mathf.Sign(speed);
		
		speed += deaccelerationValue * Time.fixedDeltaTime * sign;
		// When braking would flip the direction, speed stops at zero: 0.1 minus 0.3 gives -0.2,
		// which becomes 0.
		if (Mathf.Sign(speed) != Mathf.Sign(previousSpeed)) {
			speed = 0f;
		}
	}
}
