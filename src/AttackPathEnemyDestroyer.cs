/*
 * Hurts enemies that touch this trigger while the linked Ninja is going for an attack, but spares
 * the enemy whose attack target the ninja set out for. After each hit it raises a short-lived
 * flag. FixedUpdate switches the collider on and off and records the spared target, and the
 * trigger callback applies the hit and schedules the flag reset.
 */
using UnityEngine;

public class AttackPathEnemyDestroyer : MonoBehaviour
{
    public Ninja ninja;
    public float enemyAttackedTime = 0.1f;
    private Transform forbiddenEnemy;
    private bool ninjaWasGoingForAttack;
    private bool enemyAttacked;

    public bool EnemyAttacked {
        get {
            return enemyAttacked;
        }
    }

    private void FixedUpdate() {
        GetComponent<Collider2D>().enabled = ninja.GoingForAttack;

        // The target is captured only when the attack starts, so the spared enemy stays fixed for
        // the whole attack even if the ninja's target changes on the way.
        if(!ninjaWasGoingForAttack && ninja.GoingForAttack)
            forbiddenEnemy = ninja.AttackTarget;

        ninjaWasGoingForAttack = ninja.GoingForAttack;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        var enemy = other.GetComponent<Enemy>();

        if(enemy && enemy.AttackTarget != forbiddenEnemy) {
            enemy.Hurt(0f, true, false);

            enemyAttacked = true;
            // Dropping the pending reset makes repeated hits extend the window: with 0.1 s, hits
            // at 0 and 0.05 s keep the flag true until 0.15 s.
            CancelInvoke();
            Invoke("ResetEnemyAttacked", enemyAttackedTime);
        }
    }

    private void ResetEnemyAttacked() {
        enemyAttacked = false;
    }
}
