/*
 * A pooled projectile. When woken it shows its children and collider, turns on trail particles and
 * schedules Disappear after lifeTime seconds. On a trigger hit it damages a Ninja or hurts an
 * Enemy, preferring ninjaHitSound when that is non-empty. BlowUp then stops the trail, bursts
 * hitEmission particles, halts the body and hides everything except the particle children.
 * ResetForPool cancels the pending Disappear before the base reset.
 */
using UnityEngine;

public class BasicProjectile : Poolable {
		public string hitSound;
		public string ninjaHitSound;
		public float launchForce;
		public ParticleSystem particles;
		public ParticleSystem hitParticles;
		public float lifeTime = 10;
		public int hitEmission = 25;

		public override void WakeUp() {
				base.WakeUp();
				Invoke("Disappear", lifeTime);
				ToggleMainComponents(true);
				particles.enableEmission = true;
		}

		public virtual void Disappear() {
				if (gameObject.activeSelf) {
						ResetForPool();
				}
		}

		protected virtual void OnTriggerEnter2D(Collider2D other) {
				string soundToPlay = hitSound;
				Ninja ninjaHit = other.GetComponent<Ninja>();
				if (ninjaHit) {
						if (ninjaHitSound != null && ninjaHitSound.Length > 0) {
								soundToPlay = ninjaHitSound;
						}
						bool hasHit = ninjaHit.TakeDamage(transform, true);
				}

				Enemy enemyHit = other.GetComponent<Enemy>();
				if (enemyHit) {
						enemyHit.Hurt(0.2f, false, false);
				}

				BlowUp();
				SoundManager.PlayParentedSound(soundToPlay, gameObject);
		}

		protected void BlowUp() {
				particles.enableEmission = false;
				if (hitParticles) {
						hitParticles.Emit(hitEmission); 
				}
				else {
						particles.Emit(hitEmission); 
				}
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				ToggleMainComponents(false);
		}

		protected void ToggleMainComponents(bool value) {
				// Particle children stay active, so particles that were already emitted keep
				// showing after the hit.
				foreach (Transform child in transform) {
						if (!child.GetComponent<ParticleSystem>()) {
								child.gameObject.SetActive(value);
						}
				}
				GetComponent<Collider2D>().enabled = value;
		}

		public override void ResetForPool() {
				CancelInvoke();
				base.ResetForPool();
		}
}
