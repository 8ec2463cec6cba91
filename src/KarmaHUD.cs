/*
 * Fading karma counter. ReceiveSpirit raises the target and starts the appear phase, and each
 * FixedUpdate moves the shown number toward the target and the alpha curve toward full. Once the
 * text is fully visible and the number has caught up, it idles for idleTime and then fades out.
 * NextGroup hands out increasing group ids, so that only one spirit per group counts.
 */
using UnityEngine;

public class KarmaHUD : MonoBehaviour
{
	private TextMesh textMesh;
	public float textAnimationSpeed;
	public float idleTime;
	private float startAlpha;
	public CurveTicker alphaMotion;
	private float karma;
	private float targetKarma;
	private int nextGroup = 1;
	private int latestGroup = 0;
	private enum State
	{
		appear,
		idle,
		disappear
	}

	private State state = State.disappear;

	private bool Appearing {
		get { return state == State.appear; }
	}

	void Start ()
	{
		textMesh = GetComponent<TextMesh> ();
		startAlpha = textMesh.color.a;
		SetAlpha (0);
		karma = DataManager.GetKarma();
		targetKarma = karma;
		textMesh.text = karma.ToString ();
	}

	/// <summary>
	/// True only when appearing, fully visible, caught up with the target, and no object tagged
	/// Spirit remains.
	/// </summary>
	private bool ShouldIdle ()
	{
		if (!Appearing)
			return false;
		if (textMesh.color.a != startAlpha)
			return false;
		if (karma != targetKarma)
			return false;
		if (GameObject.FindGameObjectsWithTag ("Spirit").Length > 0)
			return false;
		return true;
	}

	void FixedUpdate ()
	{
		AnimateKarmaText ();
		if (Appearing) {
			// The switch to idle happens before the appear step, so no further fading runs in this
			// frame.
			if (textMesh.color.a == startAlpha && karma == targetKarma) {
				Invoke ("Disappear", idleTime);	
				state = State.idle;
			}
		}
		if (Appearing) {
			HandleAppearing ();	
		} else if (state == State.disappear) {
			HandleDisappearing ();
		}
	}

	private void Disappear ()
	{
		state = State.disappear;
	}
	
	private void AnimateKarmaText ()
	{
		if (karma == targetKarma)
			return;
		
		karma = Helpers.AnimateScoreNumber (karma, textAnimationSpeed, targetKarma);
		textMesh.text = ((int)karma).ToString ();
	}

	private void HandleAppearing ()
	{
		if (textMesh.color.a == startAlpha)
			return;

		alphaMotion.SetDirection (CurveTicker.Direction.forward);       
		AnimateAlpha ();
	}

	private void HandleDisappearing ()
	{
		if (textMesh.color.a == 0)
			return;

		alphaMotion.SetDirection (CurveTicker.Direction.backward);       
		AnimateAlpha ();
	}

	private void AnimateAlpha ()
	{
		// The curve value scales the start alpha; for example, 0.5 with a startAlpha of 0.8 gives
		// 0.4, and SetAlpha then clamps the result between 0 and startAlpha.
		float alpha = alphaMotion.Value * startAlpha;
		SetAlpha (alpha);
		alphaMotion.Tick ();
	}

	private void SetAlpha (float alpha)
	{
		if (alpha > startAlpha) {
			alpha = startAlpha;
		} else if (alpha < 0) {
			alpha = 0;
		}
		textMesh.color = new Color (textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
	}

	public int NextGroup ()
	{
		latestGroup++;
		return latestGroup;
	}

	/// <summary>
	/// Only the first spirit of each group adds karma; later ones of that group or an older one are
	/// ignored. Any pending fade-out is cancelled.
	/// </summary>
	public void ReceiveSpirit (int group, int karmaAmount)
	{
		if (group < nextGroup)
			return;
		nextGroup = group + 1;
		targetKarma += karmaAmount;
		state = State.appear;
		CancelInvoke ();
	}
}
