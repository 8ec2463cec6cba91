/*
 * Drives a TextMesh's alpha from a curve scaled by the text's original alpha; subclasses call
 * AnimateAlpha each step, and the text starts fully transparent.
 */
using UnityEngine;

public class AlphaText : MonoBehaviour 
{
	public CurveTicker alphaMotion;
	
	protected TextMesh textMesh;
	protected float startAlpha;
	
	protected virtual void Start () 
	{
		textMesh = GetComponent<TextMesh>();
		startAlpha = textMesh.color.a;
		
		SetAlpha (0f);
	}
	
	/// <summary>
	/// Applies the current value before ticking, so what is shown lags the curve by one tick.
	/// </summary>
	protected void AnimateAlpha ()
	{
		float alpha = alphaMotion.Value*startAlpha;
		
		SetAlpha (alpha);
		
		alphaMotion.Tick ();
	}
	
	protected void SetAlpha (float alpha)
	{
		// Clamps to the range 0 to startAlpha, so curve values above 1 or below 0 are cut off.
		if (alpha > startAlpha)
			alpha = startAlpha;
		else if (alpha < 0f)
			alpha = 0f;
		
		textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
	}
}
