/*
 * A waste surge that chases the ninja along one axis, using SawChaser's movement scaled by eased
 * start and stop curves and by the shared manager's room speed and slowdown. Each physics step it
 * matches pausing to the ninja's death and the manager, stretches a filler from its anchor up to
 * the moving top, and keeps its sound emitter level with the ninja. StartChasing enables it, and
 * Stop eases it to a halt and then disables it. InitializeScalingWaste must run on each reuse to
 * reset both curves and the stretch anchor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChasingWaste : SawChaser
{
    public CurveTicker chaseStartMotion;
    public CurveTicker chaseStopMotion;
    public SawDirectionTrigger.Direction direction;
    public Transform wasteTop;
    public Transform wasteBottom;
    public Transform scalingWaste;
    public Transform soundPosition;
    Vector3 scalingWasteStartPoint;
    string soundStart = "Level/Water/Waterloop/Start";
    string soundStop = "Level/Water/Waterloop/Stop";

    ChasingWasteManager wasteManager;
    bool wasPaused;

    bool stopping;

    public float Speed
    {
        get { return chaseSpeed; }
        set { chaseSpeed = value; }
    }

    protected override float GetAcceleration()
    {
        // TotalSlowDown grows as the manager registers more wastes; e.g. factor 0.5, 12 pieces and
        // a slowdown of 4 give 0.5 × 8 = 4.
        return progressAccelerationFactor *
                (levelGenerator.GeneratedPieceCount - wasteManager.TotalSlowDown);
    }

    protected override float GetMoveStep(float continueSlowDown)
    {
        if (stopping)
        {
            chaseStopMotion.Tick();
            if (chaseStopMotion.Off)
            {
                enabled = false;
            }
            // Once the stop curve reports Off, the component disables itself, which ends its
            // movement.
            return base.GetMoveStep(continueSlowDown) * chaseStopMotion.Value * wasteManager.RoomSpeedMultiplier;
        }
        chaseStartMotion.Tick();
        // Both branches multiply by the manager's room speed, which SawDirectionTrigger sets on
        // the object tagged "Saw Chaser". This object's own multiplier also applies inside
        // base.GetMoveStep.
        return base.GetMoveStep(continueSlowDown) * chaseStartMotion.Value * wasteManager.RoomSpeedMultiplier;
    }


    protected override void Start()
    {
        wasteManager = GameObject.FindGameObjectWithTag("Saw Chaser").GetComponent<ChasingWasteManager>();
        up = direction == SawDirectionTrigger.Direction.up;
        base.Start();
    }

    protected override void FixedUpdate()
    {
        HandlePausing();
        HandleWasteScaling();
        HandleSoundPosition();
        // Calls Move directly instead of base.FixedUpdate, so it doesn't wait for the ninja's
        // attack and chases as soon as it is enabled.
        if (!paused)
        {
            Move();
        }
    }

    void HandleSoundPosition()
    {
        if (up)
        {
            soundPosition.position = new Vector3(ninja.transform.position.x, soundPosition.position.y, soundPosition.position.z);
        }
        else
        {
            soundPosition.position = new Vector3(soundPosition.position.x, ninja.transform.position.y, soundPosition.position.z);
        }
    }

    void HandleWasteScaling()
    {
        // The filler is centered halfway between its anchor and the top and stretched by their
        // distance along the chase axis; e.g. anchor y 0 and top y 6 put it at y 3 with y scale 6.
        scalingWaste.position = (scalingWasteStartPoint + wasteTop.position) / 2;
        if (up)
        {
            scalingWaste.localScale = new Vector3(scalingWaste.localScale.x,
                                                wasteTop.position.y - scalingWasteStartPoint.y,
                                                scalingWaste.localScale.z);
        }
        else
        {
            scalingWaste.localScale = new Vector3(scalingWaste.localScale.x,
                                                wasteTop.position.x - scalingWasteStartPoint.x,
                                                scalingWaste.localScale.z);
        }
    }

    void HandlePausing()
    {
        // wasPaused holds the manager's pause state. So resuming needs the ninja alive and the
        // manager going from paused to unpaused.
        if (!wasPaused && ninja.Dead)
        {
            Pause();
        }
        else if (!ninja.Dead && !wasteManager.Paused && wasPaused)
        {
            Unpause();
        }
        wasPaused = wasteManager.Paused;
    }

    public void StartChasing()
    {
        SoundManager.PlayParentedSound(soundStart, soundPosition.gameObject);
        enabled = true;
    }

    protected override void HandleWarping(float distanceToNinja, Vector3 nonWarpTarget)
    {
        // Only the most recently registered waste warps, and only along its axis when the ninja is
        // ahead by more than warpDistance. E.g. a 30 unit gap with warpDistance 20 leaves it 27
        // behind.
        if (wasteManager.CurrentWaste == this)
        {
            if (up)
            {
                float yDifference = ninja.transform.position.y - transform.position.y;
                if (yDifference > warpDistance)
                {
                    transform.position = new Vector3(transform.position.x,
                                            ninja.transform.position.y - yDifference * 0.9f,
                                            transform.position.z);
                    return;
                }
            }
            else
            {
                float xDifference = ninja.transform.position.x - transform.position.x;
                if (xDifference > warpDistance)
                {
                    transform.position = new Vector3(ninja.transform.position.x - xDifference * 0.9f,
                                        transform.position.y,
                                        transform.position.z);
                    return;
                }
            }

        }
        transform.position = nonWarpTarget;
    }

    public void InitializeScalingWaste()
    {
        stopping = false;
        chaseStartMotion.ResetMotion();
        chaseStopMotion.ResetMotion();
        // The stretch is anchored where the bottom marker is at the moment of reuse.
        scalingWasteStartPoint = wasteBottom.position;
        HandleWasteScaling();
    }

    public void Stop()
    {
        SoundManager.PlayParentedSound(soundStop, soundPosition.gameObject);
        stopping = true;
    }
}
