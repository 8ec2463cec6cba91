/*
 * Takes a projectile from the pooler, places and orients it at shootPosition, and pushes it along
 * its own right vector with shootForce. It returns the projectile so overrides can adjust it.
 */
using UnityEngine;

public class ShootFromAnimation : MonoBehaviour {

	public float shootForce;
	public Transform shootPosition;
	public Transform projectilePrefab;
	public Pooler pooler;

	public virtual Transform Shoot () {
		Transform projectile = pooler.SpawnFromPool ().transform;
		projectile.position = shootPosition.position;
		projectile.rotation = shootPosition.rotation;
		Helpers.AddImpulseForce (projectile.GetComponent<Rigidbody2D> (), projectile.transform.right * shootForce);
		return projectile;
	}
}
