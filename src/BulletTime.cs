/*
 * Drives slow motion while the power-up runs. Each frame HandlePowerUp compares the player's
 * attack target with the last one handled, and a new target within distanceForActivation starts
 * timeMotion, whose curve value is written to Time.timeScale and Time.fixedDeltaTime. Overlays
 * fade in as time slows, and the sound group's pitch follows the time scale. A penalty timer,
 * counted with real delta time, keeps the curve from flipping back after a new target. Disabling
 * runs the curve backward until it is off and then restores normal time.
 */
using UnityEngine;

public class BulletTime : InfinitePowerUp 
{
  private Ninja ninja;

  public float distanceForActivation;
  public float overlayAlphaMultiplier;
  public float comboPenaltyTime;
  public string soundEffectObjectName;
  public CurveTicker timeMotion;
  public Renderer[] overlays;

  private Transform attackTarget;
  private Fabric.GroupComponent soundEffects;
  /// <summary>
  /// -1 means no penalty is running; PenaltyActive and HandlePenaltyTime both test for exactly this
  /// value.
  /// </summary>
  private float penaltyTimer = -1;

  private static BulletTime instance;

  public static BulletTime Instance{get{return instance;}}

  private bool PenaltyActive{get{return !(penaltyTimer == -1);}}

  // returns true if Ninja found new attacktarget, calculates distance
  private bool CheckAttackStart()
  {
    // A missing target, or the target already handled, returns false, so each new target can start
    // the effect once.
    if(!ninja.AttackTarget || ninja.AttackTarget == attackTarget)
    {
      return false;
    }

    if(Vector3.Distance(ninja.transform.position, ninja.AttackTarget.position) <= distanceForActivation)
    {
      attackTarget = ninja.AttackTarget;
      return true;
    }
    return false;
  }
  
  private void Start()
  {
    ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
    SetTime(1);
    soundEffects = Fabric.EventManager.Instance.transform.FindChild(soundEffectObjectName).GetComponent<Fabric.GroupComponent>();
    instance = this;
    // Places the object two units in front of the main camera and parents it there, so the
    // overlays stay in view.
    transform.position = Camera.main.transform.position + (Camera.main.transform.forward * 2);
    transform.parent = Camera.main.transform;
    HandleOverlay();
  }
  
  private void HandleSounds()
  {
    soundEffects.Pitch = Time.timeScale;
  }

  private void HandlePenaltyTime()
  {
    if(penaltyTimer == -1)
      return;

    // Counted with TimeManager.RealDeltaTime rather than Time.deltaTime, which would shrink along
    // with the reduced timeScale.
    penaltyTimer -= TimeManager.RealDeltaTime;
    
    if(penaltyTimer <= 0)
      penaltyTimer = -1;
  }

  private void HandleOverlay()
  {
    if(overlays == null)
      return;
    
    for (int i = 0; i < overlays.Length; i++)
    {
      Renderer overlay = overlays[i];
      // The alpha is (1 - timeScale) * overlayAlphaMultiplier. At timeScale 1 the overlays are
      // fully transparent; at 0.4 with a multiplier of 0.5 the alpha is 0.3.
      overlay.material.color = new Color(overlay.material.color.r, overlay.material.color.g, overlay.material.color.b, (1 - Time.timeScale) * overlayAlphaMultiplier);
    }
  }

  private void HandleTimeChange()
  {
    // check for new attak target
    if(CheckAttackStart())
    {
      // return to normal speed
      timeMotion.SetDirection(CurveTicker.Direction.forward);
      penaltyTimer = comboPenaltyTime;
    }
    
    // set time value
    SetTime(timeMotion.Value);
    timeMotion.Tick();
    
    // if we've finished coming back to normal, restart the motion
    if(timeMotion.MotionDirection == CurveTicker.Direction.forward && timeMotion.Off && !PenaltyActive)
    {
      timeMotion.FlipDirection();
      timeMotion.Tick();
      return;
    }
    
    if(timeMotion.MotionDirection == CurveTicker.Direction.backward && timeMotion.Off)
    {
      // Snapping to exactly 1 matters because HandlePowerUp only looks for a new attack when
      // Time.timeScale == 1.
      SetTime(1);
      return;
    }
  }

  private void SetTime(float value)
  {
    Time.timeScale = value;
    // Physics steps scale with the time scale: at 0.5, fixedDeltaTime is 0.01.
    Time.fixedDeltaTime = 0.02F * value;
  }

  protected override void HandleDisabling()
  {
    SetTime(timeMotion.Value);
    timeMotion.Tick();
    if(timeMotion.Off)
    {
      // Once the backward curve is off, the power-up switches itself off and time returns to
      // normal.
      mode = Mode.off;
      SetTime(1);
    }
    HandleSounds();
    HandleOverlay();
  }

  protected override void HandlePowerUp()
  {
    HandleOverlay();
    HandlePenaltyTime();
    HandleSounds();

    // if at normal speed, look for attack
    if(Time.timeScale == 1 && CheckAttackStart())
    {        
      // start slow motion
      timeMotion.SetDirection(CurveTicker.Direction.forward);
      HandleTimeChange();
    }
    
    // if it's not normal time, handle the time change
    if(Time.timeScale != 1)
      HandleTimeChange();
  }

  protected override void StartDisabling()
  {
    // HandleDisabling then ticks the curve in this direction until it reports Off.
    timeMotion.SetDirection(CurveTicker.Direction.backward);
  }

  protected override void StartActivation()
  {
  }
}
