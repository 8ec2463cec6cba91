/*
 * Moves a chaser each physics step once the player's attack has begun. It advances along the
 * current axis, up or right, while drifting sideways to line up with the player and turning to
 * face that axis. Speed grows with generated level pieces and is eased near the player and after
 * unpausing, and chasers that fall too far behind are warped closer. Subclasses override the step,
 * acceleration and warping hooks, and SawDirectionTrigger switches axis and room speed through
 * ChangeDirection.
 */
using UnityEngine;

public class SawChaser : MonoBehaviour
{
    #region Public Fields
    public CurveTicker continueSlowDownMotion;
    public AnimationCurve slowDownCurve;
    public float chaseStartSpeed;
    public float acceleration;
    public float rotationSpeed;
    public float warpDistance;
    public float progressAccelerationFactor;
    public float centerSpeed;
    public float slowDownDistance;
    #endregion

    #region Protected Fields
    protected float chaseSpeed;
    protected float roomSpeedMultiplier = 1;
    protected Ninja ninja;
    protected bool started = false;
    protected bool up = true;
    protected LevelGenerator levelGenerator;
    protected bool paused;
    #endregion

    #region Protected Methods
    protected virtual void Start()
    {
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
        chaseSpeed = chaseStartSpeed;
        continueSlowDownMotion.MotionTime = 100;
        levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
    }

    protected virtual void FixedUpdate()
    {
        if (paused)
        {
            return;
        }

        if (!started)
        {
            if (!ninja.AttackInProgress)
            {
                return;
            }
            else
            {
                started = true;
                // Music starts on the first step where the attack is in progress, and only then.
                GameObject.FindGameObjectWithTag("Background Randomizer").GetComponent<BackgroundRandomizer>().PlayMusic();
            }
        }

        Move();
    }

    protected virtual float GetMoveStep(float continueSlowDown)
    {
        // Example: chaseSpeed 5, an acceleration term of 1, fixedDeltaTime 0.02 and both
        // multipliers at 1 give 0.12 units per step.
        return (chaseSpeed + GetAcceleration())
                * Time.fixedDeltaTime * roomSpeedMultiplier * continueSlowDown;
    }

    protected virtual float GetAcceleration()
    {
        return progressAccelerationFactor * levelGenerator.GeneratedPieceCount;
    }

    protected virtual void Move()
    {
        // While the slowdown motion is Off the factor stays 1. Unpause resets it so movement eases
        // back in.
        float continueSlowDown = continueSlowDownMotion.Off ? 1 : continueSlowDownMotion.Value;
        float moveStep = GetMoveStep(continueSlowDown);
        continueSlowDownMotion.Tick();
        float distanceToNinja = Vector3.Distance(transform.position, ninja.transform.position);
        if (distanceToNinja <= slowDownDistance)
        {
            // Within slowDownDistance the step is scaled by the curve at distance /
            // slowDownDistance; e.g. 2 of 4 units samples it at 0.5.
            moveStep *= slowDownCurve.Evaluate(distanceToNinja / slowDownDistance);
        }
        if (ninja.Dead)
        {
            // With the ninja dead, the chaser keeps moving along its facing without centering or
            // warping.
            transform.position += transform.up * moveStep;
            return;
        }

        Vector3 newPosition = transform.position;
        float xDifference = 0;
        if (up)
        {
            xDifference = Mathf.Lerp(transform.position.x,
                                ninja.transform.position.x,
                                centerSpeed * Time.fixedDeltaTime);
            xDifference = xDifference - transform.position.x;
            float newY = transform.position.y + moveStep;
            newPosition = new Vector3(transform.position.x, newY);
        }
        else
        {
            xDifference = Mathf.Lerp(transform.position.y,
                                ninja.transform.position.y,
                                centerSpeed * Time.fixedDeltaTime);
            // The subtraction is reversed here because nextRight below is (0, -1) when facing
            // right, so the product still pulls toward the player's y.
            xDifference = transform.position.y - xDifference;
            float newX = transform.position.x + moveStep;
            newPosition = new Vector3(newX, transform.position.y);
        }

        var wantedUp = up ? Vector3.up : Vector3.right;
        transform.rotation = Quaternion.Lerp(transform.rotation,
                        Helpers.LookRotation(wantedUp, true),
                        rotationSpeed * Time.fixedDeltaTime);

        Vector3 nextRight = new Vector3(transform.up.y, -transform.up.x);
        // centerSpeed scales the sideways correction a second time, on top of the Lerp factor.
        newPosition += nextRight * centerSpeed * xDifference;

        HandleWarping(distanceToNinja, newPosition);
    }


    protected virtual void HandleWarping(float distanceToNinja, Vector3 nonWarpTarget)
    {
        if (distanceToNinja > warpDistance)
        {
            Vector3 directionToNinja = (ninja.transform.position - transform.position).normalized;
            // Places the chaser on the line to the player at 90% of its current distance; e.g. 20
            // units becomes 18.
            transform.position = ninja.transform.position - directionToNinja * distanceToNinja * 0.9f;
        }
        else
        {
            transform.position = nonWarpTarget;
        }
    }
    #endregion

    #region Public Methods
    public void ChangeDirection(bool goingUp, float speed)
    {
        roomSpeedMultiplier = speed;
        up = goingUp;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Unpause()
    {
        paused = false;
        continueSlowDownMotion.ResetMotion();
    }
    #endregion

    #region Signal Catchers
    [Signal]
    void StartChase()
    {
        enabled = true;
    }
    #endregion
}
