using UnityEngine;
using System.Collections.Generic;
using System.Text;

public static class Helpers
{
	/// <summary>
	/// The physics step the game's forces are tuned for; BulletTime shrinks Time.fixedDeltaTime
	/// from it.
	/// </summary>
	private const float referenceStep = 0.02f;

	/// <summary>
	/// A 2D rotation whose up is the given direction, facing the camera. A flipped rotation faces
	/// away instead, which mirrors the object left to right; IsTransformVerticallyFlipped tells it.
	/// </summary>
	public static Quaternion LookRotation(Vector3 up, bool notFlipped)
	{
		return Quaternion.LookRotation(notFlipped ? Vector3.forward : Vector3.back, up);
	}

	public static bool IsTransformVerticallyFlipped(Transform target)
	{
		return target.forward.z < 0f;
	}

	/// <summary>
	/// Gives the body one reference step's worth of the force at the next physics step, so the
	/// push is the same at any time scale, e.g. 500 on a body of mass 1 adds 10 to its speed.
	/// </summary>
	public static void AddImpulseForce(this Rigidbody2D rigidbody, Vector2 force)
	{
		rigidbody.AddForce(force * (referenceStep / Time.fixedDeltaTime));
	}

	/// <summary>
	/// True for angles pointing left, strictly between 90 and 270 degrees after wrapping.
	/// </summary>
	public static bool AngleOnLeftSide(float angle)
	{
		angle = angle % 360f;
		if (angle < 0f)
			angle += 360f;
		return angle > 90f && angle < 270f;
	}

	/// <summary>
	/// The same turn taken the other way round, e.g. 30 becomes -330.
	/// </summary>
	public static float InverseAngleDelta(float delta)
	{
		if (delta > 0f)
			return delta - 360f;
		if (delta < 0f)
			return delta + 360f;
		return delta;
	}

	public static Transform HighestParent(Transform target)
	{
		while (target.parent)
			target = target.parent;
		return target;
	}

	/// <summary>
	/// The nearest of the target and its parents that holds a Rigidbody2D, or null.
	/// </summary>
	public static Transform GetParentWithRigidbody2D(Transform target)
	{
		while (target)
		{
			if (target.GetComponent<Rigidbody2D>())
				return target;
			target = target.parent;
		}
		return null;
	}

	/// <summary>
	/// Depth first search of everything below parent, or null when no descendant has the name.
	/// </summary>
	public static Transform FindDescendant(string name, Transform parent)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
				return child;

			Transform found = FindDescendant(name, child);
			if (found)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Counts current towards target at speed units per second and lands on it exactly.
	/// </summary>
	public static float AnimateScoreNumber(float current, float speed, float target)
	{
		float step = Mathf.Abs(speed) * Time.deltaTime;
		if (Mathf.Abs(target - current) <= step)
			return target;
		return current + Mathf.Sign(target - current) * step;
	}

	/// <summary>
	/// Minutes, seconds and hundredths, e.g. 65.5 gives 1:05.50.
	/// </summary>
	public static string TimeToString(float time)
	{
		int hundredths = Mathf.RoundToInt(Mathf.Max(time, 0f) * 100f);
		int minutes = hundredths / 6000;
		int seconds = hundredths / 100 % 60;
		return minutes + ":" + seconds.ToString("00") + "." + (hundredths % 100).ToString("00");
	}

	/// <summary>
	/// Distance on the x and y axes only.
	/// </summary>
	public static float XYDistance(Vector3 a, Vector3 b)
	{
		return new Vector2(a.x - b.x, a.y - b.y).magnitude;
	}

	/// <summary>
	/// True when the position is on the main camera's view widened by margin world units on each
	/// side.
	/// </summary>
	public static bool PositionInScreen(Vector3 position, float margin)
	{
		Camera camera = Camera.main;
		if (!camera)
			return false;

		Vector3 corner = camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 oppositeCorner = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));

		return position.x >= Mathf.Min(corner.x, oppositeCorner.x) - margin
			&& position.x <= Mathf.Max(corner.x, oppositeCorner.x) + margin
			&& position.y >= Mathf.Min(corner.y, oppositeCorner.y) - margin
			&& position.y <= Mathf.Max(corner.y, oppositeCorner.y) + margin;
	}

	/// <summary>
	/// Shuffles the list in place, each order equally likely.
	/// </summary>
	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	/// <summary>
	/// A copy with every value and tangent negated, the mirror image across zero.
	/// </summary>
	public static AnimationCurve GetInvertedAnimationCurve(AnimationCurve curve)
	{
		Keyframe[] keys = curve.keys;
		for (int i = 0; i < keys.Length; i++)
		{
			keys[i].value = -keys[i].value;
			keys[i].inTangent = -keys[i].inTangent;
			keys[i].outTangent = -keys[i].outTangent;
		}

		AnimationCurve inverted = new AnimationCurve(keys);
		inverted.postWrapMode = curve.postWrapMode;
		return inverted;
	}

	public static void Clear(StringBuilder builder)
	{
		builder.Length = 0;
	}

	/// <summary>
	/// Lowers the alpha of each sprite by alphaStep, not below 0; true while any is still visible.
	/// </summary>
	public static bool FadeSprites(SpriteRenderer[] sprites, float alphaStep)
	{
		bool visible = false;
		for (int i = 0; i < sprites.Length; i++)
		{
			SpriteRenderer sprite = sprites[i];
			if (!sprite)
				continue;

			Color color = sprite.color;
			float alpha = Mathf.Max(color.a - alphaStep, 0f);
			sprite.color = new Color(color.r, color.g, color.b, alpha);

			if (alpha > 0f)
				visible = true;
		}
		return visible;
	}
}
