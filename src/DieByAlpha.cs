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
		float alphaStep = fadeSpeed * Time.fixedDeltaTime;
		bool visible = false;

		for (int i = 0; i < spriteRenderers.Length; i++)
		{
			SpriteRenderer spriteRenderer = spriteRenderers[i];
			if (!spriteRenderer)
				continue;

			Color color = spriteRenderer.color;
			float alpha = Mathf.Max(color.a - alphaStep, 0f);
			spriteRenderer.color = new Color(color.r, color.g, color.b, alpha);

			if (alpha > 0f)
				visible = true;
		}

		if (!visible)
			Destroy(gameObject);
	}
}
