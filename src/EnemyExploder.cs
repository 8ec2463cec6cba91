/*
 * Hurts each live Enemy staying in its collider and, if an achievement is set, reports that
 * achievement at progress 100.
 */
using UnityEngine;

public class EnemyExploder : MonoBehaviour {
	public string achievement;
	public float lifeTime = 0.5f;

	void OnTriggerStay2D(Collider2D other) {
		Enemy enemy = other.GetComponent<Enemy>();
		if (enemy && !enemy.Dead) {
			enemy.Hurt(0,false,false);
			if (achievement != null && achievement != string.Empty) {
				AchievementGateway.ReportProgress(achievement,100);
			}
		}
	}

	[Signal]
	void Activate() {
		GetComponent<Collider2D> ().enabled = true;
		// A lifeTime of zero or less keeps the collider on until the Disable signal arrives.
		if (lifeTime > 0) {
			Invoke ("Disable", lifeTime); 
		}
	}

	[Signal]
	void Disable() {
		GetComponent<Collider2D> ().enabled = false;
	}
}
