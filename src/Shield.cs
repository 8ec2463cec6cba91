using UnityEngine;

/// <summary>
/// A one-hit shield that pops on contact, pushes the player away from the hit, and then lets that
/// push decay.
/// </summary>
public class Shield : MonoBehaviour 
{
  public ParticleSystem particles;
  public ParticleSystem burstParticles;
  public int burstEmission;
  public float pushForce;
  public float slowDown;
  public float forceTime;
  public string popSoundEvent;

  private Ninja ninja;
  private Vector2 force;
  public float downForceFactor;

  private void Start () 
  {
    ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
    GetComponent<FollowTarget>().target = ninja.transform;
  }
	
  private void FixedUpdate()
  {
    // turn off ninja's collider while shield collider is on (used to prevent pushing in wrong direction)
    if(GetComponent<Collider2D>().enabled)
    {
      // While the shield is up, the player's collider is on only during attacks, so normal hits
      // reach the shield collider.
      ninja.GetComponent<Collider2D>().enabled = ninja.AttackInProgress;
    } 
    else 
    {
      // a new attack cancels the push force
      if(ninja.AttackInProgress)
        force = Vector2.zero;
      
      // return if no force on our ninja
      if(force == Vector2.zero)
        return;
      
      // get ninja velocity
      float newNinjaVelocity = ninja.GetComponent<Rigidbody2D>().velocity.x;
      
      //varying directions 
      if(ninja.GetComponent<Rigidbody2D>().velocity.x == 0 || Mathf.Sign(newNinjaVelocity) != Mathf.Sign(force.x))
        newNinjaVelocity += force.x;
      
      // apply velocity
      ninja.GetComponent<Rigidbody2D>().velocity = new Vector2
        (newNinjaVelocity, ninja.GetComponent<Rigidbody2D>().velocity.y);
      
      // The push shrinks by slowDown each step, so it needs a value below 1 to decay, for example
      // 0.9 leaves about 35% after 10 steps.
      force *= slowDown;
    }
  }
  
	public void GetHit (Collider2D hitCollider) 
  {
    SoundManager.PlayParentedSound(popSoundEvent, gameObject);
    burstParticles.Emit(burstEmission);
    ninja.GetComponent<Collider2D>().enabled = true;
    particles.enableEmission = false;
    GetComponent<Collider2D>().enabled = false;
    Invoke("Disable", forceTime);

    // Round colliders push the player away from their centre, and all other colliders push along
    // their own up direction.
    if(hitCollider.GetComponent<CircleCollider2D>())
      force = (Vector2)(transform.position - hitCollider.transform.position).normalized * pushForce;

    else
      force = (Vector2)(hitCollider.transform.up * pushForce);

    // no force if you hit ninja while attacking (except for spikes)
    if(ninja.AttackInProgress)
    {
      // Spikes end the attack and still push, while other hits during an attack give no push.
      if(hitCollider.GetComponent<Spikes>())
      {
        ninja.StopAttacking();
      } 
      else 
      {
        force = Vector2.zero;
        return;
      }
    }

    // apply peak force
    ninja.GetComponent<Rigidbody2D>().velocity = force;

    // Downward pushes are scaled by downForceFactor.
    if(ninja.GetComponent<Rigidbody2D>().velocity.y < 0)
      ninja.GetComponent<Rigidbody2D>().velocity = new Vector2
      (ninja.GetComponent<Rigidbody2D>().velocity.x, ninja.GetComponent<Rigidbody2D>().velocity.y * downForceFactor);

  }
	
  private void Disable () 
  {
    gameObject.SetActive(false);
	}

  public void Activate(Transform killer)
  {
    return;
  }
}
