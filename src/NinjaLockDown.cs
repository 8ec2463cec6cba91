/*
 * While activated by signal, eases the last Ninja that entered its trigger toward this object's
 * position each physics step, pausing during attacks; leaving the trigger deactivates it.
 */
using UnityEngine;

public class NinjaLockDown : MonoBehaviour 
{
  private bool activated;
  private Ninja ninja;

  public float lockLerpSpeed = 5F;

	private void FixedUpdate () 
  {
    if(!activated)
      return;

    if(!ninja || ninja.AttackInProgress)
      return;

    // Example: lockLerpSpeed 5 with fixedDeltaTime 0.02 moves the Ninja 10% of the remaining
    // distance each step.
    ninja.transform.position = Vector3.Lerp(ninja.transform.position, transform.position, lockLerpSpeed * Time.fixedDeltaTime);
	}

  private void OnTriggerEnter2D(Collider2D other)
  {
    Ninja otherNinja = other.GetComponent<Ninja>();
    if(otherNinja)
    {
      ninja = otherNinja;
    }
  }

  private void OnTriggerExit2D(Collider2D other)
  {
    if(other.GetComponent<Ninja>())
      activated = false;
  }
  
  [Signal]
  private void Activate()
  {
    activated = true;
  }

  [Signal]
  private void Deactivate()
  {
    activated = false;
  }
}
