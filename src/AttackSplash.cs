/*
 * Activate moves this trigger to a point and enables it for lifeTime seconds, and it calls Hurt
 * with 0.5 on every Enemy it touches in that time.
 */
using UnityEngine;

public class AttackSplash : MonoBehaviour
{
    public float lifeTime = 0.1f;

    void OnTriggerEnter2D(Collider2D other) {
        var enemy = other.GetComponent<Enemy>();

        if(enemy)
            enemy.Hurt(0.5f, true, true);
    }

    public void Activate(Vector3 position) {
        transform.position = position;
        GetComponent<Collider2D>().enabled = true;
        // A second Activate before this fires does not cancel the earlier timer, so the first
        // Deactivate still closes the collider.
        Invoke("Deactivate", lifeTime);
    }

    private void Deactivate() {
        GetComponent<Collider2D>().enabled = false;
    }
}
