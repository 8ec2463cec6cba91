/*
 * Sets a sprite's alpha straight to a curve's value each physics step and disables itself when the
 * curve is Off; the sprite's original alpha is not used.
 */
using UnityEngine;

public class AlphaFader : MonoBehaviour 
{
	public CurveTicker alphaMotion;
	
	private SpriteRenderer spriteRenderer;

	protected virtual void Awake () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();

		SetAlpha ();
	}
	
	void FixedUpdate () 
	{
		alphaMotion.Tick ();
		SetAlpha ();
		
		// Re-enabling the component resumes ticking from the curve's current state.
		if (alphaMotion.Off) 
			enabled = false;
	}

	public virtual void SetAlpha ()
	{
		spriteRenderer.color = new Color(
			spriteRenderer.color.r, 
			spriteRenderer.color.g, 
			spriteRenderer.color.b, 
			alphaMotion.Value);
	}
}
