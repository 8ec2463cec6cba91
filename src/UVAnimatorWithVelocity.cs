/*
 * Scrolls a material's texture offset in proportion to the horizontal velocity of the rigidbody at
 * the top of the hierarchy.
 */
using UnityEngine;
using System.Collections;

public class UVAnimatorWithVelocity : MonoBehaviour{
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	public int materialIndex;
	public float velocityFactor;
	private Vector2 uvOffset = Vector2.zero;
	private Rigidbody2D targetRigidbody;

	void Start() {
		targetRigidbody = Helpers.HighestParent(transform).GetComponent<Rigidbody2D>();
	}

	void FixedUpdate (){
		// The offset keeps building while the renderer is hidden and is applied once it shows
		// again. For example, rate (1,0), factor 0.5 and velocity 2 add 1 per second on x.
		uvOffset += (uvAnimationRate*Time.fixedDeltaTime) * velocityFactor * targetRigidbody.velocity.x;
		if (GetComponent<Renderer>().enabled){
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
}
