/*
 * Kills the linked Ninja when anything enters this trigger while that ninja is going for an
 * attack.
 */
using UnityEngine;

public class EnemyDestroyer : MonoBehaviour
{
    public Ninja ninja;

    private void OnTriggerEnter2D(Collider2D other) {
        if(ninja.GoingForAttack)
            ninja.Kill();
    }
}
