/*
 * Shoots as the base does, then tells the flower projectile which collider it came from.
 */
using UnityEngine;

public class FlowerShootFromAnimation : ShootFromAnimation {

	public Collider2D origin;

	public override Transform Shoot() {
		Transform projectile = base.Shoot();
		FlowerProjectile flowerProjectile = projectile.GetComponent<FlowerProjectile>();
		flowerProjectile.origin = origin;
		return projectile;
	}
}
