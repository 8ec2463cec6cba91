using UnityEngine;

/// <summary>
/// Once activated, fades every listed sprite out at fadeSpeed alpha per second, then stops.
/// </summary>
public class MassFader : MonoBehaviour
{
	public SpriteRenderer[] targets;
	public float fadeSpeed = 1f;

	private bool fading;

	void FixedUpdate ()
	{
		if (fading && !Helpers.FadeSprites(targets, fadeSpeed * Time.fixedDeltaTime))
			fading = false;
	}

	public void Activate ()
	{
		fading = true;
	}
}
