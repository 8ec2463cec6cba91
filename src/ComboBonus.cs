/*
 * Pooled popup that shows a combo count, rises steadily and fills its circle in 0.2 steps, one per
 * fillDelay, triggering Activate once the circle is nearly full.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboBonus : Poolable
{
	public Text comboNumberText;
	public Image fillCircle;
	private int fills;
	public Animator animator;
	public float fillDelay = 0.1f;
	public float moveSpeed = 5;

	public void Initialize (int comboAmount)
	{
		comboNumberText.text = comboAmount.ToString ();
		// The step count is the combo modulo 5, and multiples of 5 give a full 5 steps; for
		// example, a combo of 7 gives 2 steps and a combo of 10 gives 5.
		fills = comboAmount % 5;
		if (fills == 0)
			fills = 5;
	}

	private void FillWithDelay ()
	{
		Invoke ("Fill", fillDelay);
	}

	public override void WakeUp ()
	{
		base.WakeUp ();
		fillCircle.fillAmount = 0;
	}

	public void Fill ()
	{
		fillCircle.fillAmount += 0.2f;
		fills--;
		if (fills > 0) {
			FillWithDelay ();
		}

		if (fillCircle.fillAmount > 0.95f) {
			animator.SetTrigger ("Activate");
		}
	}

	private void Update ()
	{
		transform.position += Vector3.up * Time.deltaTime * moveSpeed;
	}
}
