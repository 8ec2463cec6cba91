using UnityEngine;

/// <summary>
/// Steps a time along a curve, forward or backward, and reads the curve there. Time runs from 0 to
/// the last key's time at timeScale curve seconds per second; Value is the curve times moveScale.
/// A curve whose post-wrap mode is Loop or PingPong never ends: Loop wraps the time round and
/// PingPong turns the direction at each end.
/// </summary>
[System.Serializable]
public class CurveTicker
{
	public enum Direction { forward, backward }

	public AnimationCurve curve = new AnimationCurve();
	public float timeScale = 1f;
	public float moveScale = 1f;

	private float motionTime;
	private Direction direction = Direction.forward;
	private bool off;

	/// <summary>
	/// Set by the Tick that finds the time already at the end of its direction, so the value at
	/// the very end is read once before Off shows. Only Tick and the resets change it.
	/// </summary>
	public bool Off
	{
		get { return off; }
	}

	public float Value
	{
		get { return curve.Evaluate(motionTime) * moveScale; }
	}

	/// <summary>
	/// Kept between 0 and MaxTime, so 100 on a one-second curve reads 1.
	/// </summary>
	public float MotionTime
	{
		get { return motionTime; }
		set
		{
			motionTime = Mathf.Clamp(value, 0f, MaxTime);
			off = false;
		}
	}

	public float MaxTime
	{
		get
		{
			Keyframe[] keys = curve.keys;
			if (keys.Length == 0)
				return 0f;
			return keys[keys.Length - 1].time;
		}
	}

	/// <summary>
	/// The time as a share of MaxTime, 0 at the start and 1 at the end, whatever the direction.
	/// </summary>
	public float Completion
	{
		get
		{
			float maxTime = MaxTime;
			if (maxTime <= 0f)
				return 1f;
			return motionTime / maxTime;
		}
	}

	public Direction MotionDirection
	{
		get { return direction; }
	}

	private bool Looping
	{
		get { return curve.postWrapMode == WrapMode.Loop || curve.postWrapMode == WrapMode.PingPong; }
	}

	/// <summary>
	/// Moves the time one step, Time.deltaTime times timeScale, which is the fixed step when called
	/// from FixedUpdate.
	/// </summary>
	public void Tick()
	{
		float maxTime = MaxTime;
		float step = Time.deltaTime * timeScale;

		if (Looping && maxTime > 0f)
		{
			off = false;
			TickLooping(step, maxTime);
			return;
		}

		float end = direction == Direction.forward ? maxTime : 0f;
		if (motionTime == end)
		{
			off = true;
			return;
		}

		off = false;
		if (direction == Direction.forward)
			motionTime = Mathf.Min(motionTime + step, maxTime);
		else
			motionTime = Mathf.Max(motionTime - step, 0f);
	}

	private void TickLooping(float step, float maxTime)
	{
		float newTime = direction == Direction.forward ? motionTime + step : motionTime - step;

		if (curve.postWrapMode == WrapMode.Loop)
		{
			newTime = newTime % maxTime;
			if (newTime < 0f)
				newTime += maxTime;
		}
		else if (newTime > maxTime)
		{
			// PingPong: the part of the step past an end is walked back in the new direction.
			newTime = Mathf.Max(2f * maxTime - newTime, 0f);
			direction = Direction.backward;
		}
		else if (newTime < 0f)
		{
			newTime = Mathf.Min(-newTime, maxTime);
			direction = Direction.forward;
		}

		motionTime = newTime;
	}

	/// <summary>
	/// Back to the start of the current direction: 0 going forward, MaxTime going backward.
	/// </summary>
	public void ResetMotion()
	{
		motionTime = direction == Direction.forward ? 0f : MaxTime;
		off = false;
	}

	public void SetTime(float time)
	{
		MotionTime = time;
	}

	/// <summary>
	/// Turns round where the time stands. Off is left as it is until the next Tick.
	/// </summary>
	public void FlipDirection()
	{
		direction = direction == Direction.forward ? Direction.backward : Direction.forward;
	}

	public void SetDirection(Direction newDirection)
	{
		direction = newDirection;
	}
}
