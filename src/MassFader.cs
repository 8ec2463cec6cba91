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
		if (!fading)
			return;

		float alphaStep = fadeSpeed * Time.fixedDeltaTime;
		bool visible = false;

		for (int i = 0; i < targets.Length; i++)
		{
			SpriteRenderer target = targets[i];
			if (!target)
				continue;

			Color color = target.color;
			float alpha = Mathf.Max(color.a - alphaStep, 0f);
			target.color = new Color(color.r, color.g, color.b, alpha);

			if (alpha > 0f)
				visible = true;
		}

		if (!visible)
			fading = false;
	}

	public void Activate ()
	{
		fading = true;
	}
}
