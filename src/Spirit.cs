/*
 * A pooled collectible that runs one of three states each physics step. It drifts along the
 * direction given by GiveDirection while its speed decays. It then homes in on the Player-tagged
 * Ninja at a speed that grows up to maxSpeed. Once close enough it hands over karmaWorth, hides
 * its model and keeps following while its trail shrinks, until it returns to the pool after
 * trailDelay. WakeUp resets the state and speed and puts back the trail settings recorded on the
 * first wake.
 */
using UnityEngine;

public class Spirit : Poolable
{
    public enum State { flyAway, flyToNinja, trailDelay }

    public GameObject model;
    public TrailRenderer trailRenderer;
    public string collectSound;

    public float startSpeed;
    public float deacceleration;
    public float acceleration;
    public float maxSpeed;

    public float chaseNinjaThreshold;
    public float idleThreshold;
    public float trailDelay;
    public float trailDiminishFactor;

    public int trailLayer = 10;
    public int karmaWorth = 14;

    private Vector3 randomDirection;

    protected float speed;

    private float? trailStartWidth;
    private float? trailEndWidth;
    private float? trailStartTime;

    protected State state;
    protected Ninja ninja;

    /// <summary>
    /// Shared by all spirits. PositiveInfinity means not yet set, so the first Awake seeds
    /// currentPitch from its own startPitch.
    /// </summary>
    private static float currentPitch = float.PositiveInfinity;
    private static float timeSinceLastPlay = float.PositiveInfinity;

    public float startPitch;
    public float maxPitch;
    public float pitchIncrease;
    public float pitchResetTime;
    private bool deathReset;

    private void Awake()
    {
        GameObject ninjaObject = GameObject.FindGameObjectWithTag("Player");
        if (ninjaObject)
            ninja = ninjaObject.GetComponent<Ninja>();

        trailRenderer.sortingOrder = trailLayer;

        if (currentPitch == float.PositiveInfinity)
            currentPitch = startPitch;

    }

    private void FixedUpdate()
    {
        if (state == State.flyAway)
            HandleFlyAway();
        else if (state == State.flyToNinja)
            HandleFlyToNinja();
        else
            HandleTrailDelay();
    }

    private void Move(Vector3 moveDirection)
    {
        transform.Translate(moveDirection * speed * Time.fixedDeltaTime, Space.World);
    }

    protected virtual void HandleFlyAway()
    {
        Move(randomDirection);

        // deacceleration is applied as a multiplier each step. Example: start 10, factor 0.9 and
        // threshold 2 switch state after 16 steps, since 10 * 0.9^16 ≈ 1.85.
        speed *= deacceleration;

        if (speed <= chaseNinjaThreshold)
            state = State.flyToNinja;
    }

    protected virtual void HandleFlyToNinja()
    {
        // If there is no ninja, the spirit goes straight back to the pool.
        if (!ninja)
        {
            ResetForPool();
            return;
        }

        Vector3 moveVector = (ninja.transform.position - transform.position).normalized;

        // After the ninja dies the spirit flies away from it. deathReset makes sure only one
        // delayed pool return is scheduled, rather than one every step.
        if (ninja.Dead)
        {
            moveVector *= -1;
            if (!deathReset)
            {
                deathReset = true;
                Invoke("ResetForPool", 1.5f);
            }
        }

        Move(moveVector);

        // Speed grows by a factor each step and is capped; for example, 8 with factor 1.5 and a
        // cap of 10 becomes 10, not 12.
        if (speed < maxSpeed)
        {
            speed *= acceleration;

            if (speed > maxSpeed)
                speed = maxSpeed;
        }

        if (Helpers.XYDistance(transform.position, ninja.transform.position) <= idleThreshold)
            EnterNinja();
    }

    protected virtual void EnterNinja()
    {
        // Leaving the flyToNinja state first means EnterNinja and ReceiveSpirit run only once.
        state = State.trailDelay;
        ninja.ReceiveSpirit(karmaWorth);
        Invoke("ResetForPool", trailDelay);
        model.SetActive(false);
        HandleSound();
    }

    protected virtual void HandleSound()
    {
        SoundManager.PlayParentedSound(collectSound, gameObject);
    }

    private void HandlePitchReset()
    {
        float pitchResetValue = Time.timeSinceLevelLoad - timeSinceLastPlay;
        if (pitchResetValue > pitchResetTime)
            currentPitch = startPitch;

        timeSinceLastPlay = Time.timeSinceLevelLoad;
    }

    protected virtual void Disappear()
    {
        ResetForPool();
    }

    private void HandleTrailDelay()
    {
        // Keeps moving toward the ninja while the trail fades.
        Vector3 moveVector = (ninja.transform.position - transform.position).normalized;

        Move(moveVector);

        SmallenTrail();
    }

    private void SmallenTrail()
    {
        // Both widths shrink by trailDiminishFactor per second and are clamped at 0; when the
        // start width hits 0 the trail time is zeroed too.
        trailRenderer.startWidth -= trailDiminishFactor * Time.fixedDeltaTime;
        trailRenderer.endWidth -= trailDiminishFactor * Time.fixedDeltaTime;

        if (trailRenderer.startWidth <= 0)
        {
            trailRenderer.startWidth = 0;
            trailRenderer.time = 0;
        }

        if (trailRenderer.endWidth <= 0)
            trailRenderer.endWidth = 0;
    }

    public override void WakeUp()
    {
        base.WakeUp();
        deathReset = false;
        // Runs after base.WakeUp and clears a pending ResetForPool left from a previous life, such
        // as the trailDelay or death timer.
        CancelInvoke();

        state = State.flyAway;
        speed = startSpeed;
        model.SetActive(true);

        if (trailRenderer)
        {
            // The first wake records the authored trail settings, and later wakes restore them
            // after SmallenTrail has reduced them.
            if (trailStartWidth == null)
            {
                trailStartWidth = trailRenderer.startWidth;
                trailEndWidth = trailRenderer.endWidth;
                trailStartTime = trailRenderer.time;
            }
            else
            {
                trailRenderer.startWidth = trailStartWidth.Value;
                trailRenderer.endWidth = trailEndWidth.Value;
                trailRenderer.time = trailStartTime.Value;
            }
        }
    }

    public void GiveDirection(Vector3 direction)
    {
        randomDirection = direction;
    }
}
