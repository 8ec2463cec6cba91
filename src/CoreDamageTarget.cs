/*
 * An enemy target that stays hidden until Appear shows it, switches on its hit box and turns its
 * color animators green. When hurt, it stops the cockpit spinning, hides itself, flashes the
 * cockpit after a delay and turns red after turnRedDelay. On death it makes the cockpit die,
 * flashes at once and fires the "Die" trigger after deathDelay.
 */
using UnityEngine;

public class CoreDamageTarget : Enemy {
    public float deathDelay;
    public Animator[] colorAnimators;
    public CoreCockpit cockpit;
    public float turnRedDelay = 2;
    public SpriteFlasher damageFlasher;
    public override void Start () {
        base.Start ();
        // The target starts hidden once base setup has run; only Appear shows it again.
        gameObject.SetActive(false);
    }

    protected override void GetHurt(float delay)
    {
        base.GetHurt(delay);
        cockpit.StopSpinning();
        gameObject.SetActive(false);
        // The flash waits half of delay times splitDelay, so a delay of 1 with a splitDelay of 0.4
        // flashes after 0.2 seconds.
        Invoke("FlashFromDamage", delay * splitDelay * 0.5f);
        Invoke("TurnRed", turnRedDelay);
    }

    void FlashFromDamage () {
        cockpit.TakeDamage();
        damageFlasher.StartFlashing ();
    }

    public void Appear () {
        TriggerColorAnimators ("Turn Green");
        hitBox.SetActive(true);
        hitBox.GetComponent<Collider2D>().enabled = true;
        gameObject.SetActive(true);
    }

    protected override void Die(float delay)
    {
        // This guard keeps a second Die call from repeating the cockpit death and the delayed
        // "Die" trigger.
        if (Dying)
            return;
        
        base.Die(delay);
        cockpit.Die();
        FlashFromDamage();
        Invoke("TriggerDeathColorAnimators", deathDelay);
    }

    void AnimateDeath () {
       TriggerColorAnimators ("Die");
    }

    void TurnRed () {
       TriggerColorAnimators ("Turn Red");
    }

    void TriggerDeathColorAnimators () {
        TriggerColorAnimators ("Die");
    }

    /// <summary>
    /// Every animator in colorAnimators receives the same trigger name.
    /// </summary>
    void TriggerColorAnimators (string trigger) {
        for (int i = 0; i < colorAnimators.Length; i ++) {
            colorAnimators[i].SetTrigger (trigger);
        }
    }
}
