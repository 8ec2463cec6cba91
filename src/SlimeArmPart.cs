/*
 * Scrolls the material's texture offset by uvAnimationRate scaled by a curve value and the fixed
 * step, and sets the horizontal tiling to the given scale. SlimeArm calls it every physics step
 * with the scaled arm length.
 */
using UnityEngine;

public class SlimeArmPart : MonoBehaviour {

	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public CurveTicker uvMotion;
	private Vector2 uvOffset = Vector2.zero;

	public void Animate (float tileScale) {
		float uvMotionAmount = uvMotion.Value;
		uvOffset += uvAnimationRate * Time.fixedDeltaTime * uvMotionAmount;
		// C# % keeps the sign, so each axis stays within (−1, 1); e.g. 1.3 becomes 0.3 and −1.3
		// becomes −0.3.
		uvOffset = new Vector2 (uvOffset.x % 1f, uvOffset.y % 1f);
		uvMotion.Tick ();
		GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (tileScale, 1);
		GetComponent<Renderer> ().material.mainTextureOffset = uvOffset;
	}
}
