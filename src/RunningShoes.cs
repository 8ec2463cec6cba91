/*
 * Raises the player Mover's walkMaxSpeed by speedMultiplier while active and shows trail
 * particles. HandlePowerUp emits two particle bursts on the frame walking starts. It also turns
 * everything off and disables this component once the Ninja is dead. StartDisabling restores the
 * stored start speed.
 */
using UnityEngine;

public class RunningShoes : InfinitePowerUp 
{
  public int firstBurst;
  public int secondBurst;
  public float speedMultiplier;
  public ParticleSystem[] particles;
  public ParticleSystem firstBurstParticles;
  public ParticleSystem secondBurstParticles;

  private float moverStartSpeed;
  private Ninja ninja;
  private bool wasNinjaWalking;
  private static RunningShoes instance;
  private Mover mover;

  public static RunningShoes Instance{get{return instance;}}

	private void Start () 
  {
    mover = GameObject.FindGameObjectWithTag("Player").GetComponent<Mover>();
    ninja = mover.GetComponent<Ninja>();
    GetComponent<FollowTarget>().target = mover.transform;
    instance = this;
    // Stored before any multiplier is applied, so disabling restores the unmodified speed.
    moverStartSpeed = mover.walkMaxSpeed;
    // Begins in the disabled state: particles off and speed at its base value.
    StartDisabling();
	}

  protected override void HandleDisabling()
  {}

  protected override void HandlePowerUp()
  {
    if(ninja.Dead)
    {
      for (int i = 0; i < particles.Length; i++)
      {
        particles[i].enableEmission = false;
      }
      // Stops this component's updates after death; StartActivation sets enabled back to true.
      enabled = false;
      return;
    }
    
    // start shoe burst
    if(!wasNinjaWalking && ninja.Walking)
    {
      firstBurstParticles.Emit(firstBurst);
      secondBurstParticles.Emit(secondBurst);
    }
    
    wasNinjaWalking = ninja.Walking;
  }

  protected override void StartDisabling()
  {  
    for (int i = 0; i < particles.Length; i++)
    {
      particles[i].enableEmission = false;
    }

    mover.walkMaxSpeed = moverStartSpeed;
  }

  protected override void StartActivation()
  {
    enabled = true;
    
    for (int i = 0; i < particles.Length; i++)
    {
      particles[i].enableEmission = true;
    }

    mover.walkMaxSpeed = moverStartSpeed * speedMultiplier;
  }
}
