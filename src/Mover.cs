/*
 * Drives a Rigidbody2D body in several modes: homing toward an enemy's attack target, walking
 * along the detected floor, steering in the air, and riding a Roller that carries it around its
 * centre. Each FixedUpdate runs, in order, the post-homing launch, then either homing or ground
 * and roller handling, then surface sampling, queued forces and a queued gravity change. Gravity
 * is zeroed while grounded, homing or riding, and is restored from startGravity when the body
 * leaves those states. Other components drive it through Move, MoveHorizontally,
 * EnterRotatingPlatform, AddAdditionalForce and GravityMessage. The left mouse button decides
 * whether a rider stays on a roller or walks off it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mover : MonoBehaviour
{
    public float freeMoveAcceleration;
    public float freeMoveMaxSpeed;
    public float walkMaxSpeed;
    public float airwalkModifier = 0.5f;
    public FloorDetector floorDetector;
    public LayerMask floorLayerMask;
    public bool rotateAmongFloorWhenWalking;

    public Vector3 freeMoveTargetOffset;

    /// <summary>
    /// Floor sampling probes from 0.025 left to 0.25 right of the body, in 0.025 steps.
    /// </summary>
    private static float floorRayCastStep = 0.025f;
    private static float floorRayCastMaxRange = 0.25f;
    /// <summary>
    /// A Ninja rider detaches once it is at least this much farther from the roller centre than
    /// when it entered.
    /// </summary>
    private static float thresholdForCogDetach = 0.15f;
    /// <summary>
    /// When the homing target dies, the launch velocity is the last homing direction times 20 on
    /// each axis.
    /// </summary>
    private static float postFreeMoveForceRight = 20f;
    private static float postFreeMoveForceUp = 20f;

    /// <summary>
    /// The gravity scale restored after zero-gravity modes; ChangeGravityScale overwrites it.
    /// </summary>
    private float startGravity;

    private float freeMoveSpeed;
    private Enemy freeMoveTarget;
    private bool wasGrounded;
    private bool wasStillOnRotatingPlatform;
    private bool mouseDownWhenRotating;

    /// <summary>
    /// Null means no baseline yet, so the first grounded step only records the platform position.
    /// </summary>
    private Vector3? movingPlatformPreviousPosition = null;
    private Vector3? freeMoveDirection = null;
    private Transform previousPlatform;
    protected Vector2? surfaceDirection = null;
    private Roller rotatingPlatform;
    /// <summary>
    /// A roller left from below its centre; EnterRotatingPlatform ignores it for 0.5 s.
    /// </summary>
    private Roller forbiddenRotatingPlatform;
    private List<Vector2> additionalForces;
    /// <summary>
    /// Applied at the end of the next FixedUpdate, after the mode handlers, so it overrides any
    /// zeroing they did that step.
    /// </summary>
    private float? gravityMessage = null;
    /// <summary>
    /// Recorded on each entry as the baseline for the detach test.
    /// </summary>
    private float? distanceFromRotatingPlatform = null;

    public Transform FreeMoveTarget {
        get {
            // Returns the enemy's attack target transform, not the enemy.
            return freeMoveTarget ? freeMoveTarget.AttackTarget : null;
        }
    }

    public Transform Floor {
        get { return floorDetector.Floor; } 
    }

    public Vector3? SurfaceDirection {
        get {
            return surfaceDirection;
        }
    }

    public bool MovingFreely {
        get { return freeMoveTarget ? true : false; } 
    }

    public bool Grounded {
        get { return floorDetector.Grounded; }
    }

    public bool Landed {
        // wasGrounded is refreshed last in FixedUpdate, so this is true only during the first
        // grounded step.
        get { return !wasGrounded && Grounded; } 
    }

    public virtual bool MovingHorizontally {
        get {
            // On a roller, this counts as moving only above the roller's centre with the left
            // button held.
            if(rotatingPlatform)
                return rotatingPlatform.transform.position.y < transform.position.y && Input.GetMouseButton(0);
            else
                return !MovingFreely && Grounded && GetComponent<Rigidbody2D>().velocity.magnitude > 0.1f;
        }
    }

    public Transform RotatingPlatform {
        get {
            return rotatingPlatform ? rotatingPlatform.transform : null;
        }
    }

    private bool NotOnRotatingPlatform {
        get {
            // Needs a current roller and a floor, since neither is checked for null.
            return Grounded && Floor.parent != rotatingPlatform.transform;
        }
    }

    protected bool WalkingOnGround {
        get { return floorDetector.Grounded && surfaceDirection != null; }
    }

    /// <summary>
    /// Only bodies with a Ninja detach this way. They detach during an attack, or after drifting
    /// 0.15 or more beyond the entry distance: entered at 1.0, now 1.2, so detach.
    /// </summary>
    private bool ImDetachedNinja {
        get {
            var ninja = GetComponent<Ninja>();

            if(!ninja)
                return false;

            if(ninja.AttackInProgress)
                return true;

            if(distanceFromRotatingPlatform != null && DistanceFromRotatingPlatform() - distanceFromRotatingPlatform >= thresholdForCogDetach)
                return true;

            return false;
        }
    }

    private Vector3 FreeMoveTargetPosition {
        get { 
            var target = freeMoveTarget.AttackTarget.position + freeMoveTargetOffset;
            // The offset is added in world space and z is flattened to 0, so homing stays in the
            // plane.
            return new Vector3(target.x, target.y, 0f);
        }
    }

    public bool CloseEnough {
        get {
            if(!freeMoveTarget)
                return false;

            return Vector3.Distance(transform.position, FreeMoveTargetPosition) < 0.5f;
        }
    }

    protected virtual void Awake() {
        startGravity = GetComponent<Rigidbody2D>().gravityScale;
        additionalForces = new List<Vector2>();
    }

    /// <summary>
    /// GetMouseButtonDown is true for one frame only, which FixedUpdate can miss, so the press is
    /// latched here.
    /// </summary>
    private void Update() {
        if(!rotatingPlatform)
            return;

        if(Input.GetMouseButtonDown(0))
            mouseDownWhenRotating = true;
    }

    protected virtual void FixedUpdate() {
        // Runs first so that a target that died since the last step launches the body and clears
        // freeMoveTarget before homing could run again.
        HandlePostFreeMovement();

        if(freeMoveTarget)
            HandleMovingFreely();
        else
            HandleNonFreeMoving();

        if(!Grounded)
            movingPlatformPreviousPosition = null;
        else
            CalculateSurfaceDirection();

        HandleAdditionalForces();
        HandleGravityMessages();

        DrawDebugVelocityLine();

        // Updated last so that Landed and the leave-ground check compare against the previous
        // step.
        wasGrounded = Grounded;
    }

    private void DrawDebugVelocityLine() {
        Vector3 vel = new Vector3(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y);
        Debug.DrawLine(transform.position, transform.position + vel, Color.red);
    }

    private void HandlePostFreeMovement() {
        if(freeMoveDirection == null)
            return;

        // A set freeMoveDirection means homing ran at least one step. On the target's death,
        // direction (0.6,0.8) becomes velocity (12,16).
        if(!freeMoveTarget.Dead)
            return;

        ResetGravity();
        Vector2 force = new Vector2(freeMoveDirection.Value.x * postFreeMoveForceRight, freeMoveDirection.Value.y * postFreeMoveForceUp);
        GetComponent<Rigidbody2D>().velocity = force;
        freeMoveDirection = null;
        freeMoveTarget = null;
    }

    private void HandleGravityMessages() {
        if(gravityMessage == null)
            return;

        float localGravity = (float) gravityMessage;
        GetComponent<Rigidbody2D>().gravityScale = localGravity;
        gravityMessage = null;
        
    }

    protected virtual void HandleAdditionalForces() {
        if(additionalForces.Count < 1)
            return;

        // Each queued force is applied once in the default force mode, then the queue is emptied.
        foreach(var additionalForce in additionalForces) {
            GetComponent<Rigidbody2D>().AddForce(additionalForce);
        }

        additionalForces.Clear();
    }

    protected virtual void HandleMovingPlatform() {
        // Carries the body by the floor's movement since the last step: floor moving from (2,0) to
        // (2.1,0) shifts the body +0.1 in x. Switching floors resets the baseline.
        Vector3 platformPosition = floorDetector.Floor.position;

        if(previousPlatform != floorDetector.Floor)
            movingPlatformPreviousPosition = null;

        if(movingPlatformPreviousPosition != null) {
            Vector3 platformOffset = platformPosition - (Vector3) movingPlatformPreviousPosition;
            transform.position += platformOffset;
        }

        movingPlatformPreviousPosition = platformPosition;
        previousPlatform = floorDetector.Floor;
    }

    protected virtual void HandleNonFreeMoving() {
        if(Grounded) {
            GetComponent<Rigidbody2D>().gravityScale = 0f;
            HandleMovingPlatform();
        }

        if(wasGrounded && !Grounded)
            Stop();

        HandleRotatingPlatform();
    }

    private void HandleRotatingPlatform() {
        if(!rotatingPlatform)
            return;

        if(Input.GetMouseButtonDown(0))
            mouseDownWhenRotating = true;

        Debug.DrawLine(transform.position, transform.position + (rotatingPlatform.transform.position - transform.position));
        Vector3 newTransformPositionRelatedToRotatingPlatform = transform.position - rotatingPlatform.transform.position;

        // The offset from the centre is turned by rotation.z × fixedDeltaTime degrees, for example
        // 90 × 0.02 = 1.8°. Only the position change is applied; the body's own rotation is left
        // as it is.
        float zRotationOffset = rotatingPlatform.rotation.z * Time.fixedDeltaTime;
        Vector3 newTransformPositionRelatedToRotatingPlatformAfterRotation = Quaternion.Euler(Vector3.forward * zRotationOffset) * newTransformPositionRelatedToRotatingPlatform;

        Vector3 movement = (newTransformPositionRelatedToRotatingPlatformAfterRotation - newTransformPositionRelatedToRotatingPlatform);

        transform.position += movement;

        GetComponent<Rigidbody2D>().gravityScale = 0f;

        // Marks the rider as settled once it has ridden a step without a press that began while
        // riding; walking off requires this.
        if(!wasStillOnRotatingPlatform && !WalkingAfterCogTouchDown)
            wasStillOnRotatingPlatform = true;

        if(ImDetachedNinja) {
            ExitFromRotatingPlatform();
        } 
    }

    private bool WalkingAfterCogTouchDown {
        get {
            // The press must have started while riding and still be held; a button held from
            // before entering does not count.
            if(mouseDownWhenRotating && Input.GetMouseButton(0))
                return true;
            else
                return false;
        }
    }

    public void ExitFromRotatingPlatform() {
            if(rotatingPlatform) {
                // Leaving from below the centre forbids this roller for 0.5 s so contact does not
                // grab the body again at once; leaving from above does not.
                if(rotatingPlatform.transform.position.y > transform.position.y) {
                    ForbidCurrentRotatingPlatform();
                }
            }

        mouseDownWhenRotating = false;
        ResetGravity();
        rotatingPlatform = null;
    }

    private void HandleMovingFreely() {
        // Moves the transform directly after clearing velocity. The speed is a distance per step
        // that grows by acceleration × dt and can exceed the cap by up to one increment for one
        // step before it is clamped.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if(freeMoveSpeed < freeMoveMaxSpeed)
            freeMoveSpeed += freeMoveAcceleration * Time.fixedDeltaTime;
        else
            freeMoveSpeed = freeMoveMaxSpeed;

        Vector3 targetPosition = FreeMoveTargetPosition;

        Vector3 direction = (targetPosition - transform.position).normalized;

        transform.position += direction * freeMoveSpeed;

        Debug.DrawLine(transform.position, targetPosition);

        freeMoveDirection = direction;
    }

    public void Move(Enemy target) {
        // Speed resets only when not already homing, so changing target mid-flight keeps the
        // current speed.
        if(!freeMoveTarget)
            freeMoveSpeed = 0f;

        freeMoveTarget = target;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
    }

    public virtual void MoveHorizontally(float direction) {
        bool stillOnRotatingPlatform = CheckIfStillOnRotatingPlatform(direction);

        // Non-zero input is swallowed while the rider is held on the roller.
        if(direction != 0f && stillOnRotatingPlatform)
            return;

        if(floorDetector.Grounded && surfaceDirection != null)
            MoveHorizontallyOnGround(direction);
        else
            MoveHorizontallyOnAir(direction);
    }

    private void ForbidCurrentRotatingPlatform() {
        forbiddenRotatingPlatform = rotatingPlatform;

        // Calling again restarts the 0.5 s window.
        CancelInvoke("ResetForbiddenRotatingPlatform");
        Invoke("ResetForbiddenRotatingPlatform", 0.5f);
    }   

    private void ResetForbiddenRotatingPlatform() {
        forbiddenRotatingPlatform = null;
    }

    protected virtual void MoveHorizontallyOnGround(float direction) {
        var surfaceDir = (Vector2) surfaceDirection;

        if(surfaceDir.x < 0)
            surfaceDir *= -1;

        GetComponent<Rigidbody2D>().velocity = direction * walkMaxSpeed * surfaceDir;

        if(rotateAmongFloorWhenWalking)
            HandleRotatingAlongSurface();
    }

    protected virtual void MoveHorizontallyOnAir(float direction) {
        var horizonalVelocity = HorizontalAirVelocity(direction);
        GetComponent<Rigidbody2D>().velocity = new Vector2(horizonalVelocity, GetComponent<Rigidbody2D>().velocity.y);
    }

    /// <summary>
    /// Example with walkMaxSpeed 5. No input and vx 3 gives 0. No input and vx 8 keeps 8, because
    /// Mathf.Sign(0) is 1. Input 1 and vx 2 gives 5. Input 1 and vx -8 gives -3.
    /// </summary>
    private float HorizontalAirVelocity(float direction) {
        // Player is still
        if(direction == 0)
            if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) <= walkMaxSpeed)
                return 0;

        // Player is moving and direction is the same: limit speed
        if(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) == Mathf.Sign(direction)) {
            if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > walkMaxSpeed)
                return GetComponent<Rigidbody2D>().velocity.x;
            else
                return direction * walkMaxSpeed;
        }

        // Player is moving and direction is opposite: steer against current speed
        return GetComponent<Rigidbody2D>().velocity.x + (direction * walkMaxSpeed);
    }

    private bool CheckIfStillOnRotatingPlatform(float direction) {
        // Blocks input only while the body is below the roller centre and no press has started
        // while riding.
        if(rotatingPlatform && !mouseDownWhenRotating)
            if(rotatingPlatform.transform.position.y > transform.position.y)
                return true;

        if(rotatingPlatform && WalkingAfterCogTouchDown) {
            // With a press begun while riding, a settled rider whose detector is at or below the
            // centre is pushed down with 100 and let go.
            if(floorDetector.transform.position.y <= rotatingPlatform.transform.position.y && wasStillOnRotatingPlatform) {
                ForbidCurrentRotatingPlatform();
                AddAdditionalForce(-Vector2.up * 100f);
                ExitFromRotatingPlatform();
                return false;
            }

            return false;
        }

        return false;
    }

    private void HandleRotatingAlongSurface() {
        if(GetComponent<Rigidbody2D>().velocity.magnitude <= 0f)
            return;

        // Points the body's right axis along its velocity, then turns it 180° about x if its up
        // axis ends up pointing down.
        transform.right = GetComponent<Rigidbody2D>().velocity;

        if(transform.up.y < 0)
            transform.Rotate(Vector3.right * 180);
    }

    protected virtual void CalculateSurfaceDirection() {
        Vector2? firstHitPoint;
        firstHitPoint = null;

        float hitStep = - floorRayCastStep;

        // Probes step rightward until one hits the current floor. The second probe lands two steps
        // to the right of the first, because hitStep has already advanced: first at -0.025, second
        // at 0.025. If either probe misses, the old direction is kept.
        while(firstHitPoint == null && hitStep <= floorRayCastMaxRange) {
            firstHitPoint = HitPoint(Vector3.right * hitStep);
            hitStep += floorRayCastStep;
        }

        if(firstHitPoint == null)
            return;

        var secondHitPoint = HitPoint(Vector3.right * (hitStep + floorRayCastStep));

        if(secondHitPoint != null)
            surfaceDirection = (secondHitPoint.Value - firstHitPoint.Value).normalized;
    }

    private void CalculateSurfaceDirectionForBox(BoxCollider2D box) {

    }

    private Vector2? HitPoint(Vector3 startOffset) {
        // The first hit on floorLayerMask within 20 units below counts only if it is the
        // detector's floor or what Helpers.GetParentWithRigidbody2D returns for that floor.
        var hit = Physics2D.Raycast(transform.position + startOffset, -Vector2.up, 20f, floorLayerMask);
        
        if(hit) {
            if(hit.transform == floorDetector.Floor || hit.transform == Helpers.GetParentWithRigidbody2D(floorDetector.Floor))
                return hit.point;
        }

        return null;
    }

    public void ResetMover() {
        Stop();

        floorDetector.ResetFloor();

        // Clearing wasGrounded makes the next grounded step read as Landed.
        wasGrounded = false;

        freeMoveTarget = null;
    }

    public virtual void Stop() {
        freeMoveDirection = null;
        freeMoveTarget = null;

        freeMoveSpeed = 0f;

        GetComponent<Rigidbody2D>().gravityScale = startGravity;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void StopFreeMoving() {
        // Clears only the direction, so a target's death no longer launches the body; homing
        // continues while a target is set.
        freeMoveDirection = null;
    }

    public void AddAdditionalForce(Vector2 force) {
        additionalForces.Add(force);
    }

    public void GravityMessage(float gravity) {
        // The last call before the next step wins.
        gravityMessage = gravity;
    }

    public void ResetGravity() {
        GetComponent<Rigidbody2D>().gravityScale = startGravity;
    }

    public void EnterRotatingPlatform(Roller roller) {
        if(roller == rotatingPlatform || roller == forbiddenRotatingPlatform)
            return;

        wasStillOnRotatingPlatform = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        rotatingPlatform = roller;

        // The entry distance becomes the baseline for ImDetachedNinja.
        distanceFromRotatingPlatform = DistanceFromRotatingPlatform();
    }

    private float DistanceFromRotatingPlatform() {
        return Vector3.Distance(rotatingPlatform.transform.position, transform.position);
    }

    public void ChangeGravityScale(float value) {
        // Only the value to restore changes; the current gravityScale stays until the next reset.
        startGravity = value;
    }
}
