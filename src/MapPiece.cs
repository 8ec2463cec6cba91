/*
 * A map sprite whose sorting order can be raised to a cover layer and later restored to its order
 * from Awake. Its x thresholds are read by MapPieceHider.
 */
using UnityEngine;

public class MapPiece : MonoBehaviour {

	public float insideX;
	public float outsideX;
	private int startLayer;
	private SpriteRenderer spriteRenderer;
	
	private void Awake() {
		spriteRenderer = GetComponent<SpriteRenderer>();
		startLayer = spriteRenderer.sortingOrder;
	}
	
	public void SetLayer(int layer) {
		spriteRenderer.sortingOrder = layer;
	}
	
	public void ResetLayer() {
		spriteRenderer.sortingOrder = startLayer;
	}
}
