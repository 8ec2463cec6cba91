using UnityEngine;

/// <summary>
/// Grows the object from nothing to its start scale along the curve whenever it is reset, and
/// switches itself off when the curve is over. Played backward it shrinks the object away.
/// </summary>
public class IntroScale : MonoBehaviour
{
	public CurveTicker curve = new CurveTicker();

	protected Vector3 startScale;

	public Vector3 StartScale
	{
		get { return startScale; }
	}

	void Awake ()
	{
		startScale = transform.localScale;
		Reset();
	}

	protected virtual void FixedUpdate ()
	{
		curve.Tick();
		SetScale();

		if (curve.Off)
			enabled = false;
	}

	/// <summary>
	/// Starts the intro over, forward from the curve's first value.
	/// </summary>
	public void Reset ()
	{
		curve.SetDirection(CurveTicker.Direction.forward);
		curve.ResetMotion();
		SetScale();
		enabled = true;
	}

	private void SetScale ()
	{
		transform.localScale = startScale * curve.Value;
	}
}
