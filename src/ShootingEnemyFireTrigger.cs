/*
 * Any collider entering this trigger sets forceShooting on every listed shooter.
 */
using UnityEngine;

public class ShootingEnemyFireTrigger : MonoBehaviour 
{
  public PatrollingShootingEnemy[] shooters;

  private void OnTriggerEnter2D(Collider2D other)
  {
    foreach (PatrollingShootingEnemy item in shooters)
    {
      item.forceShooting = true;
    }
  }
}
