/*
 * When a body carrying BoulderSounds enters, it records the point one radius below that body's
 * centre. After splashDelay it spawns a pooled splash at that point.
 */
using UnityEngine;
using System.Collections;

public class BoulderSplashTrigger : Pooler{
	public float splashDelay;
	private Vector3 splashPosition;

	void OnTriggerEnter2D(Collider2D other) {
		if (!other.GetComponent<BoulderSounds>()) { return; }
		float radius = other.GetComponent<CircleCollider2D>().radius*other.transform.localScale.x;
		splashPosition = other.transform.position + Vector3.down*radius;
		// If a second body enters before the delay ends, it overwrites the position that both
		// pending splashes will use.
		Invoke("Splash",splashDelay);
	}

	void Splash(){
		Poolable splash = SpawnFromPool();
		splash.transform.position = splashPosition;
	}
}
