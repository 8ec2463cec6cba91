using UnityEngine;

/// <summary>
/// A hazard that kills the ninja on touch and hurts any enemy that falls into it. The ninja's
/// death names these spikes as the killer.
/// </summary>
public class Spikes : MonoBehaviour
{
	public string sound;

	/*** MonoBehaviour Messages ***/

	protected virtual void OnTriggerEnter2D (Collider2D other)
	{
		Ninja ninja = other.GetComponent<Ninja>();
		if (ninja)
		{
			// The sound plays only on a real death, not when a shield or god mode takes the hit.
			if (ninja.TakeDamage(transform, true))
				SoundManager.PlayParentedSound(sound, gameObject);
			return;
		}

		Enemy enemy = other.GetComponent<Enemy>();
		if (enemy && !enemy.Dead && !enemy.Dying)
		{
			SoundManager.PlayParentedSound(sound, gameObject);
			enemy.Hurt(0f, false, false);
		}
	}
}
