/*
 * Ground enemy that walks in its facing direction and turns at ledges and walls. Start takes the
 * raycast origins from half the box collider's size. After the grounded, hurt and stopper checks,
 * each physics step casts one ray down just past the front edge and three rays forward from the
 * front. It flips on a missing floor or any forward hit. A 0.2 second cooldown after each flip
 * skips the probes so it cannot flip straight back.
 */
using UnityEngine;

public class PatrollingEnemy : Enemy {

	public LayerMask floorLayerMask;
	public PatrollingEnemyWalkStopper stopper;
	public PipeIntro pipeIntro;
	public BMAnimator bmAnimator;
	public float modelLerpSpeed = 5f;

	protected Mover mover;
	/// <summary>
	/// Half the box collider's width; rayCastStartY below is half its height. Both are set in
	/// Start.
	/// </summary>
	private float rayCastStartX;
	private float rayCastStartY;
	private Timer turnCoolDown;
	/// <summary>
	/// The floor ray starts this far beyond the front edge, so it tests the ground the enemy is
	/// about to step onto.
	/// </summary>
	private static float floorRayCastOffset = 0.2f;
	/// <summary>
	/// The upper and lower forward rays start this far in from the top and bottom edges.
	/// </summary>
	private static float horizontalRayCastIndentation  =  0.5f;
	private static float horizontalRayCastLength = 1f;
	private static float floorRayCastLength = 0.5f;

	void Awake () {
		mover = GetComponent<Mover>();
	}

	public override void Start () {
		base.Start ();
		BoxCollider2D box = GetComponent<BoxCollider2D> ();
		rayCastStartX = box.size.x * 0.5f;
		rayCastStartY = box.size.y * 0.5f;
	}
	
	public override void WakeUp () {
		base.WakeUp ();
		mover.ResetMover();
		if (pipeIntro) {
			pipeIntro.Reset ();
		}
		bmAnimator.Reset ();
	}
	
	public void Flip () {
		// A 180 degree turn about y reverses transform.right, which reverses both walking and all
		// probe directions.
		transform.Rotate (Vector2.up * 180f);
		turnCoolDown = new Timer (0.2f);
	}

	protected override void Die (float delay) {
		base.Die (delay);
		mover.enabled = false;
	}

	protected virtual void FixedUpdate () {
		if (!mover.Grounded) {
			return;
		}
		if (Hurting) {
			return;
		}
		if (stopper && stopper.dontWalk) {
			mover.Stop ();
			return;
		}
		mover.MoveHorizontally (transform.right.x);

		// During the cooldown the enemy keeps walking but skips every turn check; the timer is
		// dropped once it reports done.
		if (turnCoolDown != null) {
			if (turnCoolDown.FixedTick()) {
				turnCoolDown = null;
			}
			return;
		}

		// With no known surface direction there is nothing to probe against.
		if (mover.SurfaceDirection == null) {
			return;
		}
		
		Vector3 transformRight = transform.right;
		// Perpendicular to the facing: right (1,0) gives (0,-1), and left (-1,0) gives (0,1),
		// which the sign flip turns into (0,-1), so down always points downward.
		Vector3 down = new Vector3 (transformRight.y, -transformRight.x);
		if (down.y > 0f) {
			down *= -1;
		}

		// Example: a 1×1 box at the origin facing right gives a start of (0.7, -0.5), and the ray
		// reaches 0.5 further down.
		Vector3 floorRayCastStart = transform.position + down * rayCastStartY + transformRight * (rayCastStartX + floorRayCastOffset);
		Debug.DrawLine(floorRayCastStart, floorRayCastStart + down);
		
		RaycastHit2D hit = Physics2D.Raycast(floorRayCastStart, down, floorRayCastLength, floorLayerMask);
		if (!hit) {
			Flip ();
			return;
		}

		// Subtracting down moves up, so this upper ray sits rayCastStartY − 0.5 above the center;
		// for a 1 unit tall box that is the center itself.
		Vector3 horizontalRayCastStart = transform.position + transformRight * rayCastStartX - (rayCastStartY - horizontalRayCastIndentation) * down;
		Debug.DrawLine(horizontalRayCastStart, horizontalRayCastStart + transformRight, Color.yellow);
		hit = Physics2D.Raycast(horizontalRayCastStart, transformRight, horizontalRayCastLength, floorLayerMask);
		if (hit) {
			Flip ();
			return;
		}
		
		// Mirror of the upper ray, the same distance below the center.
		horizontalRayCastStart = transform.position + transformRight * rayCastStartX + (rayCastStartY - horizontalRayCastIndentation) * down;
		Debug.DrawLine(horizontalRayCastStart, horizontalRayCastStart + transformRight, Color.yellow);
		hit = Physics2D.Raycast(horizontalRayCastStart, transformRight, horizontalRayCastLength, floorLayerMask);
		if (hit) {
			Flip ();
			return;
		}
		
		// Middle ray at center height.
		horizontalRayCastStart = transform.position + transformRight * rayCastStartX;
		Debug.DrawLine(horizontalRayCastStart, horizontalRayCastStart + transformRight, Color.yellow);
		hit = Physics2D.Raycast(horizontalRayCastStart, transformRight, horizontalRayCastLength, floorLayerMask);
		if (hit) {
			Flip ();
			return;
		}
	}
}
