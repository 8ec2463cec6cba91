/*
 * Fades a sprite from its starting alpha scaled by a curve, ticking the curve each physics step
 * and disabling itself once the curve reports Off.
 */
using UnityEngine;

public class AlphaFadeIn : MonoBehaviour 
{
	public CurveTicker fadeInCurve;
	
	private float startAlpha;
	
	private SpriteRenderer spriteRenderer;

	protected virtual void Awake () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		
		startAlpha = spriteRenderer.color.a;
		
		// Applies the curve's first value at once, before any physics step has run.
		SetAlpha ();
	}
	
	void FixedUpdate () 
	{
		fadeInCurve.Tick ();

		SetAlpha ();
		
		if (fadeInCurve.Off)
			enabled = false;
	}

	public virtual void SetAlpha ()
	{
		spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, startAlpha * fadeInCurve.Value);
	}
}
