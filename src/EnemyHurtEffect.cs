/*
 * Base for hurt effects: GetHurt runs the subclass's HurtEffect after the given delay in seconds.
 */
using UnityEngine;

public abstract class EnemyHurtEffect : MonoBehaviour {

	public void GetHurt(float delay) {
		Invoke("HurtEffect", delay);
	}

	public abstract void HurtEffect();
}
