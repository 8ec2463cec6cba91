/*
 * Copies the public visible flag onto the sprite renderer in Awake and every LateUpdate. Other
 * code, such as FactoryBMHurtEffect, only sets the flag.
 */
using UnityEngine;

public class TeknoGarrizaTorsoHack : MonoBehaviour {

	public bool visible;
	private SpriteRenderer spriteRenderer;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		spriteRenderer.enabled = visible;
	}

	void LateUpdate () {
		spriteRenderer.enabled = visible;
	}
}
