using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled score text that waits flyDelay seconds, flies from where it spawned to the target's
/// camera-local position, and returns to the pool.
/// </summary>
public class AppearingText : Poolable 
{
    public Text text;

	public CurveTicker flyMotion;

	//How long until the text starts flying up
	public float flyDelay;

	//Percentage of the flying motion where the score counting animation starts
	public float scoreAnimationTime;

	//Percentage of the flying motion after which the object is automatically pooled
	public float poolTime;

	private Vector3 startPosition;

	private Vector3 journey;

	private AppearingTextTarget appearingTextTarget;

	//Used to prevent the coroutine from being executed twice for each poolable instance
	private bool scoreAnimated;

	void FixedUpdate()
	{
		// Position is start plus journey scaled by the curve value; for example, a value of 0.5
		// places the text halfway along the journey.
		transform.localPosition = startPosition + journey * flyMotion.Value;
		flyMotion.Tick();

		if(!scoreAnimated && flyMotion.MotionTime >= scoreAnimationTime)
		{
			scoreAnimated = true;
		}

		// poolTime is compared with MotionTime, the same measure as scoreAnimationTime, so it must
		// be reachable by the curve or the text is never pooled.
		if(flyMotion.MotionTime >= poolTime)
		{
			ResetForPool();
		}
	}

    public void ChangeText(string newText)
    {
        text.text = newText;
    }
		
	public override void WakeUp()
	{
		base.WakeUp ();

		// FixedUpdate stays off until StartFlying, because startPosition and journey are not yet
		// set.
		enabled = false;

		flyMotion.ResetMotion();

		Invoke("StartFlying", flyDelay);

		appearingTextTarget = Camera.main.GetComponent<AppearingTextTarget>();

		// Detached so the text stays in world space during the delay; it is reparented to the
		// camera only when it starts flying.
		transform.parent = null;

		scoreAnimated = false;

        transform.localScale = Vector3.zero;
	}

	private void StartFlying()
	{
		enabled = true;

        transform.parent = Camera.main.transform;

		startPosition = transform.localPosition;
		// The text keeps its own z, so only x and y move toward the target.
		journey = new Vector3(appearingTextTarget.target.localPosition.x, appearingTextTarget.target.localPosition.y, transform.localPosition.z) - startPosition; 
	}
}
