/*
 * Gives the player wings that slow the fall after the peak of a jump. HandlePowerUp records when
 * the Ninja was last grounded and keeps the previous vertical speed. When that speed changes from
 * rising to falling, it schedules WingsOn. The delay is shorter or longer depending on whether the
 * jump rose for at least requiredAirTime. While the wings are active, the vertical velocity is
 * eased toward targetSpeed. Landing, attacking or disabling calls Deactivate, which clears this
 * state.
 */
using UnityEngine;

public class Levitation : InfinitePowerUp 
{
  private Ninja ninja;
  public Animator wingsAnimator;
  public float activationTime;
  public float lerpSpeed;
  public float targetSpeed;
  public float attackActivationTime;

  private bool activated;

  private float previousYSpeed;
  public float requiredAirTime;
  private float timeWhenGrounded;
  private bool gotUpForce;

  private static Levitation instance;

  public static Levitation Instance{get{return instance;}}

	private void Start () 
  {
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    ninja = player.GetComponent<Ninja>();
    FollowTarget follower = GetComponent<FollowTarget>();
    // Falls back to the Ninja's own transform when no wingsFollowObject is set.
    follower.target = ninja.wingsFollowObject ? ninja.wingsFollowObject : ninja.transform;
    instance = this;
	}

  private void HandleLevitation()
  {
    // lerp velocity to target
    float newVelocity = Mathf.Lerp
      (ninja.GetComponent<Rigidbody2D>().velocity.y, targetSpeed, 
      Time.fixedDeltaTime * lerpSpeed);

    // apply force
    SetVelocity(newVelocity);
  }

  private bool StartedFalling
  {
    // True only on the step where the vertical speed crosses from zero or above to below zero.
    // previousYSpeed is saved only in the air and reset to 0 by Deactivate.
    get{return previousYSpeed >= 0 && ninja.GetComponent<Rigidbody2D>().velocity.y < 0;}
  }

  private bool EnoughAirTime
  {
    // Air time is measured from the last frame in which the Ninja was grounded.
    get{return Time.timeSinceLevelLoad - timeWhenGrounded >= requiredAirTime;}
  }

  private void SetVelocity(float value)
  {
    ninja.GetComponent<Rigidbody2D>().velocity = new Vector2
      (ninja.GetComponent<Rigidbody2D>().velocity.x, value);
  }

  private void WingsOn()
  {
    activated = true;
    wingsAnimator.SetBool("Active", true);
  }

  private void Deactivate()
  {
    previousYSpeed = 0;
    gotUpForce = false;
    activated = false;
    // Cancels a pending WingsOn, so wings scheduled during a fall do not open after landing or an
    // attack.
    CancelInvoke("WingsOn");
    wingsAnimator.SetBool("Active", false);
  }

  protected override void HandleDisabling()
  {
  }

  protected override void HandlePowerUp()
  {
    if(ninja.Grounded)
    {
      timeWhenGrounded = Time.timeSinceLevelLoad;
    }

    // effect ninja
    if(activated)
      HandleLevitation();

    // check for hitting peak of jump
    if(!ninja.Grounded)
    {
      if(ninja.GetComponent<Rigidbody2D>().velocity.y > 0 && EnoughAirTime)
        gotUpForce = true;
    }

    // if we've hit the ground or just attacking, disable
    if(ninja.Grounded || ninja.AttackInProgress)
    {
      Deactivate();
    }
    // else spin wings if we've just passed the peak of jump
    else if(StartedFalling)
    {
      // if we've jumped up with some force (very unscientific)
      if(gotUpForce)
      {
        // Jumps that were still rising after requiredAirTime use attackActivationTime as their
        // delay.
        Invoke("WingsOn", attackActivationTime);
      }
      else
      {
        Invoke("WingsOn", activationTime);
      }
    }

    
    // save up velocity only if we're in the air
    if(!ninja.Grounded)
    {
      previousYSpeed = ninja.GetComponent<Rigidbody2D>().velocity.y;
    }
  }

  protected override void StartDisabling()
  {
    Deactivate();
  }

  protected override void StartActivation()
  {
  }
}
