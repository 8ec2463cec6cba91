/*
 * Pooled highlight sprite driven by an AlphaFadeIn curve. FadeIn runs the curve forward, and
 * FadeOut runs it backward. Once the backward fade ends, FixedUpdate returns the object to the
 * pool, which also detaches it from levelStarter. WakeUp restarts the curve forward at its start
 * alpha.
 */
using UnityEngine;

public class LevelImageHighlight : Poolable {
	public AlphaFadeIn alphaFade;
	public SpriteRenderer spriteRenderer;

	[HideInInspector]
	public SequenceLevelStarter levelStarter;

	public void FadeIn() {
		alphaFade.fadeInCurve.SetDirection(CurveTicker.Direction.forward);
		alphaFade.enabled = true;
	}

	public void FadeOut() {
		alphaFade.fadeInCurve.SetDirection(CurveTicker.Direction.backward);

		// It's possible that fade / de-activation takes place immediately in FixedUpdate
		// so this check has to be done.
		if(alphaFade.fadeInCurve.Off) {
			// Restarting and ticking the curve once gets the backward fade moving again, so
			// FixedUpdate can later see it finish.
			alphaFade.fadeInCurve.ResetMotion();
			alphaFade.enabled = true;
			alphaFade.fadeInCurve.Tick();
		}
	}
	
	void FixedUpdate () {
		if(alphaFade.fadeInCurve.Off && 
		   alphaFade.fadeInCurve.MotionDirection == CurveTicker.Direction.backward) {
			ResetForPool();
		}
	}

	public override void ResetForPool() {
		base.ResetForPool ();
		// levelStarter must be assigned before the highlight is pooled, because it is dereferenced
		// here.
		levelStarter.DetatchHighlight();
	}

	public override void WakeUp() {
		base.WakeUp ();

		alphaFade.fadeInCurve.SetDirection(CurveTicker.Direction.forward);
		alphaFade.fadeInCurve.ResetMotion();
		alphaFade.SetAlpha();

		alphaFade.enabled = true;
	}
}
