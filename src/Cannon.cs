/*
 * Fires pooled projectiles from firePosition on a repeating Timer, pushing each along its right
 * axis and playing fireSound parented to the cannon.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	public string fireSound;

	public Pooler pooler;
	public Transform projectilePrefab;

	public Transform firePosition;

	public float startDelay;
	public float shootInterval;
	public float shootForce;

	Timer fireCoolDown;

	void Start() {
		fireCoolDown = new Timer(shootInterval,true);
		// Seeding the timer with startDelay makes the first shot's timing differ from later
		// intervals.
		fireCoolDown.CurrentTime = startDelay;
	}

	void FixedUpdate() {
		if (fireCoolDown.FixedTick())
		{
			Poolable projectile = pooler.SpawnFromPool ();
			// Position and rotation must be set before the impulse, because the force direction is
			// read from the projectile's rotated right axis.
			projectile.transform.position = firePosition.position;
			projectile.transform.rotation = firePosition.rotation;
			projectile.GetComponent<Rigidbody2D>().AddImpulseForce(projectile.transform.right * shootForce);
			SoundManager.PlayParentedSound(fireSound,gameObject);
		}
	}
}
