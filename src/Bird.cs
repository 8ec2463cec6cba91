/*
 * Drives a flying enemy around a looped list of target points. Initialize records the start pose
 * and calls StartMoving. FixedUpdate then moves the bird along moveMotion; when the motion
 * finishes, it stops, turns the head, configures the drop spawner from that point and schedules
 * Idle, which schedules the next StartMoving. Shooting is either a self-repeating Invoke every
 * shootInterval or, when shootInterval is not positive, one Shoot trigger at each stop. WakeUp
 * cancels pending invokes and rewinds the point index, so it must come before Initialize for the
 * tour to start at the first point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bird : Enemy
{
    public IntroScale introScale;
    public Transform head;
    public BirdDropSpawner dropSpawner;

    public List<BirdTargetPoint> movementPoints;

    public float shootInterval = -1;
    public float shootEventDuration;

    public float movementSpeed = 1;
    public float stopDistance = 0.1f;
    public float headRotationSpeed = 1;

    /// <summary>
    /// Index of the point being flown to. It is -1 after WakeUp so that StartMoving's increment
    /// lands on 0.
    /// </summary>
    int nextPointIndex;

    bool move = true;
    Vector3 startPosition;

    public CurveTicker moveMotion;

    Vector3 headStartUp;
    Quaternion headTargetRotation;

    /// <summary>
    /// The animator's transform is what gets turned 180 degrees in Y to face left.
    /// </summary>
    public Transform Model
    {
        get
        {
            return animator.transform;
        }
    }

	public override void Start ()
    {
        base.Start();
	}

    public override void WakeUp()
    {
        base.WakeUp();
        CancelInvoke("Idle");
        CancelInvoke("StartMoving");
        CancelInvoke("RecursiveShoot");
        introScale.Reset();

        nextPointIndex = -1;
        // Keeps FixedUpdate from indexing movementPoints with -1 until StartMoving runs.
        move = false;
    }

    public void Initialize()
    {
        startPosition = transform.position;
        headTargetRotation = head.rotation;
        headStartUp = head.up;

        // A positive interval makes shooting a timed loop independent of movement; otherwise
        // HandleMoving shoots once on each arrival.
        if (shootInterval > 0)
        {
            Invoke("RecursiveShoot", shootInterval);
        }

        StartMoving();
    }

    void RecursiveShoot()
    {
        animator.SetTrigger("Shoot");
        // Reschedules itself, so the loop only stops when the pending invoke is cancelled, as
        // WakeUp does.
        Invoke("RecursiveShoot", shootInterval);
    }

    void FixedUpdate()
    {
        // Eases the head toward the current target by a fraction of the remaining turn each
        // physics step.
        head.rotation = Quaternion.Lerp(head.rotation, headTargetRotation, headRotationSpeed * Time.fixedDeltaTime);

        if (move)
        {
            HandleMoving();
        }
    }

    void HandleMoving()
    {
        Vector3 target = movementPoints[nextPointIndex].transform.position;
        // The offset is measured from the position captured at StartMoving, so Value spans the
        // whole leg; for example, with start (0,0), target (4,2) and Value 0.5, the bird sits at
        // (2,1).
        Vector3 dif = target - startPosition;
        transform.position = startPosition + moveMotion.Value * dif;

        moveMotion.Tick();
        if (moveMotion.Off)
        {
            BirdTargetPoint point = movementPoints[nextPointIndex];
            // Idle fires after this point's idleTime and then waits shootEventDuration before
            // StartMoving, so a stop lasts the sum of the two.
            Invoke("Idle", point.idleTime);

            move = false;
            // Drop settings come from the point just reached, so each stop can fling drops
            // differently.
            dropSpawner.dropForce = point.dropForce;
            dropSpawner.dropLifeTime = point.dropLifeTime;

            Vector3 upDir = point.transform.up;
            bool notFliped = true;
            // A model Y angle between 170 and 190 means StartMoving turned the bird to face left,
            // so the point's up vector is negated in x and y to match.
            if (Model.localEulerAngles.y > 170)
            {
                if (Model.localEulerAngles.y < 190)
                {
                    notFliped = false;
                    upDir = new Vector3(-upDir.x, -upDir.y, upDir.z);
                }
            }
            headTargetRotation = Helpers.LookRotation(upDir, notFliped);

            // With timed shooting active, arriving adds no extra shot.
            if (shootInterval > 0)
            {
                return;
            }

            animator.SetTrigger("Shoot");
        }
    }

    void Idle()
    {
        Invoke("StartMoving", shootEventDuration);
    }

    void StartMoving()
    {
        startPosition = transform.position;
        moveMotion.ResetMotion();
        move = true;
        nextPointIndex++;
        // Wrapping makes the bird cycle forever; with three points, the order is 0, 1, 2, 0, and
        // so on.
        if (nextPointIndex >= movementPoints.Count)
        {
            nextPointIndex = 0;
        }

        Vector3 targetPoint = movementPoints[nextPointIndex].transform.position;
        // A target straight above or below (dx of 0) counts as not looking right, so the bird
        // faces left.
        bool looksRight = (targetPoint - transform.position).x > 0;

        if (!looksRight)
        {
            Model.localEulerAngles = new Vector3(0, 180, 0);
        } else
        {
            Model.localEulerAngles = Vector3.zero;
        }

        // Facing left turns the stored head up (x,y) into (-y,x), a 90 degree turn in the plane,
        // rather than mirroring it.
        Vector3 upDir = looksRight ? headStartUp : new Vector3(-headStartUp.y, headStartUp.x, headStartUp.z);
        headTargetRotation = Helpers.LookRotation(upDir, looksRight);

        // Speed divided by leg length keeps the flight speed roughly constant across legs; for
        // example, speed 2 over 8 units gives a timeScale of 0.25.
        moveMotion.timeScale = movementSpeed / Vector3.Distance(transform.position, targetPoint);
    }

    protected override void Die(float delay)
    {
        base.Die(delay);
        dropSpawner.DropDrop();
    }

    protected override void Disable()
    {
        base.Disable();
        dropSpawner.DropDrop();
    }

    public override void GetAttacked()
    {
        base.GetAttacked();
        animator.SetTrigger("Die");
        // Unlike Die and Disable, being attacked lets the held drop fall and also starts its fade
        // at once.
        dropSpawner.DropDrop(true);
    }
}
