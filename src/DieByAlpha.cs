using UnityEngine;

/// <summary>
/// Fades the sprites of this object and its children out at fadeSpeed alpha per second, then
/// destroys the object. Added at runtime to pieces that should disappear.
/// </summary>
public class DieByAlpha : MonoBehaviour
{
	public float fadeSpeed = 1f;

	private SpriteRenderer[] spriteRenderers;

	void Start ()
	{
		spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
	}

	void FixedUpdate ()
	{
		if (!Helpers.FadeSprites(spriteRenderers, fadeSpeed * Time.fixedDeltaTime))
			Destroy(gameObject);
	}
}
