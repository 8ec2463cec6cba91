/*
 * A FlowerProjectile that launches itself along its right axis at Start and is destroyed instead
 * of pooled.
 */
using UnityEngine;

public class DummyProjectile : FlowerProjectile {
		
		void Start () {
				Helpers.AddImpulseForce(GetComponent<Rigidbody2D>(), transform.right*launchForce);
				Invoke("Disappear", lifeTime);
				ToggleMainComponents(true);
				particles.enableEmission = true;
		}

		public override void ResetForPool() {
				Destroy(gameObject);
		}
}
