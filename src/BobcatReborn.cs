/*
 * Runs the reborn boss as a state machine stepped every physics tick. It drives toward the player,
 * brakes, swings the axe toward the player's side and idles. After a hit it opens the axes and
 * rampages at a higher speed, then closes them and approaches again. Timed steps use Invoke by
 * method name, while a swing ends when the rotator's motion is Off. Each hit from BobcatRebornAxe
 * lowers hp, advances the axe sprites and heads, and escalates rumble and particles. At zero hp it
 * shuts down sound, lights and spikes and splits the body.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class BobcatReborn : MonoBehaviour
{

    public ForestBossFlyerKiller flyerKiller;
    public Animator[] spotLightAnimators;

    public VelocityLoopSound engineLoopSound;
    public VelocityLoopSound chainLoopSound;
    public float velocityPitchMultiplier = 1f;
    public float enginePitchMultiplier = 1f;


    public string damageSound;
    public string deathSound;
    public string deathMusicEvent;

    private CameraFollow cameraFollow;

    public NinjaHopper ninjaHopper;

    public ParticleSystem hurtingParticles;
    public ParticleSystem dyingParticles;
    private int hurtingParticlesEmission;
    private int dyingParticlesEmission;

    public SplitToPieces finalSplit;

    public int hurtRumbleSpeed;
    public int dyingRumbleSpeed;

    public List<Spikes> spikesList;
    public PlatformMover torsoMotion;
    public List<SpriteRenderer> axeSprites;
    public List<SplitToPieces> axeHeads;

    /// <summary>
    /// The two idle modes only brake; the other modes each have their own handler in FixedUpdate.
    /// </summary>
    public enum Mode { postSwingIdle, postRampageIdle, moveForSwing, brakeForSwing, swing, rampage };
    public Mode mode = Mode.moveForSwing;
    public int hp = 3;

    public float rampageTime;
    public float rampageSpeed;
    public float rampageBrakeScale;

    public float idleTime;
    public float axeRaiseTime;

    public float smashHeight;
    public float smashDistance;
    public float smashForceDuration;
    public float smashForceMultiplier;

    public float shakeAmount;
    public float shakeTime;

    public Vector2 smashForce;

    public PlatformMover upperAxeMover;
    public PlatformMover lowerAxeMover;
    public PlatformRotator axeRotator;
    public Transform axe;
    public Flasher damageFlasher;

    public Transform leftContactPoint;
    public Transform rightContactPoint;

    private AnimationCurve hitLeftCurve;
    private AnimationCurve hitRightCurve;

    /// <summary>
    /// Set by TakeDamage and used up at the end of the next swing, which then rampages instead of
    /// idling.
    /// </summary>
    private bool angry;
    /// <summary>
    /// Cleared when a swing starts and set on the first contact below smashHeight, so each swing
    /// shakes the camera and smashes at most once.
    /// </summary>
    private bool smashedGround = true;

    private float startSpeed;
    private float startBrakeScale;

    public BobcatMover bobcatMover;
    public float distanceForAxe;

    private Ninja ninja;
    /// <summary>
    /// +1 when the player is right of the boss, otherwise -1, so an equal x counts as left.
    /// </summary>
    public int NinjaDirection
    {
        get
        {
            return ninja.transform.position.x > transform.position.x ? 1 : -1;
        }
    }

    void Awake()
    {
        cameraFollow = Camera.main.GetComponent<CameraFollow>();
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();

        // The rotator's own curve is used for swings to the left; swings to the right use an
        // inverted copy made by Helpers.
        hitLeftCurve = axeRotator.motion.curve;
        hitRightCurve = Helpers.GetInvertedAnimationCurve(hitLeftCurve);

        // Replaced with the spikes found under this transform, so any inspector entries are
        // discarded.
        spikesList = new List<Spikes>();
        GetSpikes(transform);
        if(hurtingParticles)
        {
            hurtingParticles.enableEmission = false;
        }
        if (dyingParticles)
        {
            dyingParticles.enableEmission = false;
        }

        // Saved so StopRampage can undo the rampage speed and braking that TakeDamage sets.
        startSpeed = bobcatMover.maxSpeed;
        startBrakeScale = bobcatMover.brakingScale;
    }

    /// <summary>
    /// Depth-first walk that collects every Spikes component in the hierarchy, children before
    /// their parent.
    /// </summary>
    void GetSpikes(Transform target)
    {
        foreach (Transform child in target)
        {
            GetSpikes(child);
        }

        Spikes spikes = target.GetComponent<Spikes>();
        if (spikes)
        {
            spikesList.Add(spikes);
        }
    }


    void FixedUpdate()
    {
        if (mode == Mode.moveForSwing)
        {
            HandleMoveForSwing();
        }
        else if (mode == Mode.brakeForSwing)
        {
            HandleBrakeForSwing();
        }
        else if (mode == Mode.swing)
        {
            HandleSwing();
        }
        else if (mode == Mode.rampage)
        {
            HandleRampage();
        }
        else if (mode == Mode.postRampageIdle)
        {
            HandlePostRampageIdle();
        }
        else if (mode == Mode.postSwingIdle)
        {
            HandlePostSwingIdle();
        }
    }

    void HandleMoveForSwing()
    {
        // While the player is airborne the boss keeps following but never starts a swing.
        if (!ninja.Grounded)
        {
            MoveTowards(ninja.transform.position);
            return;
        }

        MoveTowards(ninja.transform.position);

        // Uses the full distance, vertical part included.
        if (Vector3.Distance(transform.position, ninja.transform.position) <= distanceForAxe)
        {
            StartBreakingForSwing();
        }

    }

    public void StartBreakingForSwing()
    {
        mode = Mode.brakeForSwing;
        SetSpotLightAnimatorsBool("Swinging", true);
    }

    void SetSpotLightAnimatorsBool(string boolName, bool value)
    {
        for (int i = 0; i < spotLightAnimators.Length; i++)
        {
            spotLightAnimators[i].SetBool(boolName, value);
        }
    }

    void HandleBrakeForSwing()
    {
        bobcatMover.ApplyBrakes();

        // The swing starts only once speed drops below 0.5, and the remaining velocity is then
        // zeroed.
        if (GetComponent<Rigidbody2D>().velocity.magnitude < 0.5f)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            mode = Mode.swing;
            // The swing curve is chosen from the player's side at this moment.
            axeRotator.motion.curve = NinjaDirection == 1 ? hitRightCurve : hitLeftCurve;
            axeRotator.StartRotation();

            smashedGround = false;
        }
    }

    void HandleSwing()
    {
        HandleGroundSmash();

        // The mode changes right away in this branch, so the end-of-swing work runs once per
        // swing.
        if (axeRotator.motion.Off)
        {
            SetSpotLightAnimatorsBool("Swinging", false);

            mode = Mode.postSwingIdle;
            if (angry)
            {
                angry = false;
                upperAxeMover.ActivateOpen();
                lowerAxeMover.ActivateOpen();
                Invoke("StartRampage", idleTime);
            }
            else
            {
                // Without a hit, StopRampage still serves as the way back: it restores speed,
                // closes the axes and schedules the next approach.
                Invoke("StopRampage", idleTime);
            }
        }
    }

    void HandleGroundSmash()
    {
        if (smashedGround)
        {
            return;
        }

        // Uses whichever contact point is lower.
        Transform contactPoint = leftContactPoint.transform.position.y < rightContactPoint.transform.position.y ? leftContactPoint : rightContactPoint;

        if (contactPoint.position.y > smashHeight)
        {
            return;
        }

        smashedGround = true;
        cameraFollow.Shake(shakeAmount, shakeTime);

        // An airborne player is never pushed, but the camera still shakes.
        if (!ninja.Grounded)
        {
            return;
        }

        if (Vector3.Distance(ninja.transform.position, contactPoint.position) <= smashDistance)
        {
            Smash(1);
        }

    }

    void Smash(float amount = 1)
    {
        int ninjaDirection = NinjaDirection;
        // Horizontal force points toward the player's side of the boss; with smashForce (10, 5)
        // and the player on the left, the force is (-10, 5).
        Vector2 smashDirection = new Vector2(smashForce.x * ninjaDirection, smashForce.y);
        ninjaHopper.Activate(smashDirection * amount, smashForceDuration, smashForceMultiplier);
    }

    void StartRampage()
    {
        mode = Mode.rampage;
        Invoke("StopRampage", rampageTime);
    }

    void StopRampage()
    {
        SetSpotLightAnimatorsBool("Rampaging", false);
        bobcatMover.brakingScale = startBrakeScale;
        bobcatMover.maxSpeed = startSpeed;

        mode = Mode.postRampageIdle;
        // The axes close now, and the idle lasts axeRaiseTime before the next approach.
        Invoke("StartGoForSwing", axeRaiseTime);
        upperAxeMover.ActivateClose();
        lowerAxeMover.ActivateClose();
    }

    void StartGoForSwing()
    {
        mode = Mode.moveForSwing;
        axeRotator.motion.ResetMotion();
    }

    void HandleRampage()
    {
        MoveTowards(ninja.transform.position);
    }

    /// <summary>
    /// Returns true once the mover is within stopDistance on x, after braking.
    /// </summary>
    bool MoveTowards(Vector3 target)
    {
        int modifier = NinjaDirection;
        if (modifier == 1)
        {
            return bobcatMover.MoveTowards(target);
        }
        if (modifier == -1)
        {
            return bobcatMover.MoveTowards(target);
        }

        bobcatMover.ApplyBrakes();

        return false;
    }



    void HandlePostRampageIdle()
    {
        bobcatMover.ApplyBrakes();
    }

    void HandlePostSwingIdle()
    {
        bobcatMover.ApplyBrakes();
    }

    /// <summary>
    /// Called by BobcatRebornAxe on a hit. Setting angry makes the current or next swing end in a
    /// rampage, and rampage speed and braking hold until StopRampage restores them.
    /// </summary>
    public void TakeDamage()
    {
        SetSpotLightAnimatorsBool("Rampaging", true);

        angry = true;
        bobcatMover.maxSpeed = rampageSpeed;
        bobcatMover.brakingScale = rampageBrakeScale;

        damageFlasher.StartFlashing();

        // Each hit hides the first sprite, shows the second and drops the first, so three sprites
        // allow two swaps.
        if (axeSprites.Count > 1)
        {
            axeSprites[0].enabled = false;
            axeSprites[1].enabled = true;
            axeSprites.Remove(axeSprites[0]);
        }

        // Each hit releases the first remaining axe head with a random spin, until none are left.
        if (axeHeads.Count > 0)
        {
            SplitToPieces head = axeHeads[0];
            head.gameObject.SetActive(true);
            head.transform.Rotate(Vector3.forward * Random.Range(0f, 360f));
            head.Activate();
            axeHeads.Remove(head);
        }

        // Stages depend on exact hp values: 2 enters hurting, 1 enters dying, and 0 or less dies.
        // The damage sound and engine pitch change only on hits that are not lethal, and the pitch
        // multipliers compound with each hit.
        hp--;
        if (hp > 0)
        {
            SoundManager.PlayParentedSound(damageSound, gameObject);

            if (engineLoopSound)
            {
                engineLoopSound.velocityEffectAmount *= velocityPitchMultiplier;
                engineLoopSound.ChangeStartPitch(enginePitchMultiplier);
            }
        }

        if (hp == 2)
        {
            EnterHurting();
        }
        else if (hp == 1)
        {
            EnterDying();
        }
        else if (hp <= 0)
        {
            // Death doubles both shake values and smashes the player with 1.23 times the normal
            // force.
            cameraFollow.Shake(shakeAmount * 2, shakeTime * 2);
            Smash(1.23f);
            Die();
        }
    }

    void EnterHurting()
    {
        // Rumble speed is set as the time scale of the torso motion.
        torsoMotion.motion.timeScale = hurtRumbleSpeed;
        if (hurtingParticles)
        {
            hurtingParticles.enableEmission = true;
        }
    }
    void EnterDying()
    {
        torsoMotion.motion.timeScale = dyingRumbleSpeed;
        if (dyingParticles)
        {
            dyingParticles.enableEmission = true;
        }
    }

    /// <summary>
    /// Shuts down everything tied to the fight: flyers, spotlights, music, the engine and chain
    /// loops, and spike colliders. Then it splits the body and deactivates it.
    /// </summary>
    void Die()
    {
        if (flyerKiller)
        {
            flyerKiller.KillAllFlyers();
        }

        for (int i = 0; i < spotLightAnimators.Length; i++)
        {
            spotLightAnimators[i].gameObject.SetActive(false);
        }

        SoundManager.PlaySound(deathMusicEvent);
        SoundManager.PlayParentedSound(deathSound, gameObject);
        Song.StopPlaying();

        if (engineLoopSound)
        {
            engineLoopSound.StopSound();
        }
        if (chainLoopSound)
        {
            chainLoopSound.StopSound();
        }


        for (int i = 0; i < spikesList.Count; i++)
        {
            spikesList[i].GetComponent<Collider2D>().enabled = false;
        }

        // Particles are unparented before this GameObject is deactivated, so they are not
        // deactivated along with it.
        DetachParticles(hurtingParticles);
        DetachParticles(dyingParticles);

        finalSplit.Activate();
        gameObject.SetActive(false);

        upperAxeMover.enabled = false;
        lowerAxeMover.enabled = false;
        axeRotator.enabled = false;
        torsoMotion.enabled = false;

    }

    void DetachParticles(ParticleSystem particles)
    {
        if (!particles)
        {
            return;
        }

        particles.enableEmission = false;
        particles.transform.parent = null;
    }

}
