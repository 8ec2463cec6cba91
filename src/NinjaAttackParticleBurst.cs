/*
 * Emits one particle burst on the physics step the parent Ninja starts its attack approach and
 * another when its kill pause begins, detecting each by comparing with the previous step.
 */
using UnityEngine;

public class NinjaAttackParticleBurst : MonoBehaviour
{
    public int burst;
    Ninja ninja;
    bool wasAttacking, wasGoingForAttack;

    void Start()
    {
        ninja = transform.parent.GetComponent<Ninja>();
    }

    void FixedUpdate()
    {
        if(ninja.GoingForAttack && !wasGoingForAttack)
            GetComponent<ParticleSystem>().Emit(burst);
        wasGoingForAttack = ninja.GoingForAttack;

        if (ninja.Attacking && !wasAttacking)
            GetComponent<ParticleSystem>().Emit(burst);
        wasAttacking = ninja.Attacking;
    }
}
