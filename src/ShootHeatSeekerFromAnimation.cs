/*
 * Fires heat seekers from an animation, each at a random angle around the shoot point's starting
 * angle. Each projectile is told which enemy to ignore on contact.
 */
using UnityEngine;

public class ShootHeatSeekerFromAnimation : ShootFromAnimation {
	public float angleRandomization;
	public Enemy ignoreTarget;
	
	float startZEulers;
	
	void Start () {
		// Recorded once, so the random offsets do not accumulate across shots.
		startZEulers = shootPosition.localEulerAngles.z;
	}

	public override Transform Shoot () {
		// A start of 90 with a randomization of 15 gives an angle from 75 to 105.
		float randomEulerZ = startZEulers + Random.Range(-angleRandomization, angleRandomization);
		shootPosition.localEulerAngles = new Vector3(shootPosition.localEulerAngles.x, shootPosition.localEulerAngles.y, randomEulerZ);
		Transform projectile = base.Shoot();
		projectile.GetComponent<HeatSeeker>().ignoreTarget = ignoreTarget;
		return projectile;
	}
	
	public void ShootHeatSeeker() {
		Shoot();
	}
}
