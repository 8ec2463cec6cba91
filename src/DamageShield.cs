/*
 * Registers itself with the player's Ninja, follows the player, and on Activate stops its steady
 * emission and emits one burst of burstEmission particles.
 */
using UnityEngine;

public class DamageShield : MonoBehaviour 
{
  public FollowTarget followTarget;
  public ParticleSystem particles;
  public ParticleSystem burstParticles;
  public int burstEmission;

  private bool dying;

	private void Start () 
  {
    Ninja ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
    ninja.RegisterShield(this);
    followTarget.target = ninja.transform;
	}

  public void Activate(Transform killer)
  {
    particles.enableEmission = false;
    burstParticles.Emit(burstEmission);
    return;
  }

  private void Die()
  {
    return;
  }
}
