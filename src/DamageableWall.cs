/*
 * An enemy wall that reacts only to hits whose delay is exactly 0.2. It dies at once, switches its
 * listed colliders off on death and switches them on again when woken.
 */
using UnityEngine;

public class DamageableWall : Enemy {

	public Collider2D[] colliders;
	public string hitSoundEvent;

	public override void Hurt(float delay, bool giveSpirits = false, bool applyHitEffect = false) {
		if (delay != 0.2f) {
			return;
		}
		SoundManager.PlayParentedSound(hitSoundEvent, gameObject);
		if (hp > 1) {
			flasher.StartFlashing();
		}
		base.Hurt(delay, giveSpirits, applyHitEffect);
	}

	protected override void Die(float delay) {
		// The passed delay is dropped, so the split and deactivation are scheduled with zero
		// delay.
		base.Die(0f);
		for (int i = 0; i < colliders.Length; i++) {
			colliders[i].enabled = false;
		}
	}

	public override void WakeUp() {
		base.WakeUp();
		// This runs after the base WakeUp, which makes the body non-kinematic, so the wall stays
		// fixed.
		GetComponent<Rigidbody2D>().isKinematic = true;
		for (int i = 0; i < colliders.Length; i++) {
			colliders[i].enabled = true;
		}
	}
}
