/*
 * Base for triggers that let an enemy eat the ninja. The first touch that the ninja accepts as
 * damage links the ninja to the eater, turns input off and calls ActivateAnimation.
 * ActivationFixedUpdate then runs every physics step until the eater's ninja is cleared, which
 * re-arms the trigger.
 */
using UnityEngine;

public abstract class EnemyAttackAnimationTrigger : MonoBehaviour {

	private bool activated;
	protected bool splitNinja;
	protected Transform ninjaTransform;
	public NinjaEater ninjaEater;

	private void OnTriggerEnter2D(Collider2D other) {
		if (activated) {
			return;
		}

		Ninja player = other.GetComponent<Ninja>();
		// If TakeDamage refuses, the trigger stays armed for the next contact.
		bool attackedNinja = player.TakeDamage(transform, splitNinja);
		if (!attackedNinja) {
			return;
		}

		activated = true;
		ninjaEater.ninja = player;
		ninjaTransform = player.transform;
		Camera.main.GetComponent<InputManager>().InputOff();
		ActivateAnimation();
	}

	private void FixedUpdate() {
		if (!activated) {
			return;
		}
		if (!ninjaEater.ninja) {
			activated = false;
			return;
		}
		ActivationFixedUpdate();
	}

	protected abstract void ActivateAnimation();
	protected abstract void ActivationFixedUpdate();
}
