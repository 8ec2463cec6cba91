using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Carries a pooled object along a ClimberPath once. When it comes within reach of firstGoal it
/// stops and goes back to its pool.
/// </summary>
public class ClimberPathMover : MonoBehaviour
{
	static float goalReach = 0.01f;

	[HideInInspector]
	public Vector3 firstGoal;

	private Tweener pathTweener;

	public void Embark (ClimberPath path)
	{
		KillPathTweener();
		pathTweener = HOTween.To(transform, path.time, new TweenParms().Prop("position", new PlugVector3Path(path.PathPoints, path.moveCurve, false, path.pathType)).Ease(EaseType.AnimationCurve));
	}

	void FixedUpdate ()
	{
		if (pathTweener == null)
			return;

		if (Helpers.XYDistance(transform.position, firstGoal) <= goalReach)
			Arrive();
	}

	void OnDisable ()
	{
		KillPathTweener();
	}

	private void Arrive ()
	{
		KillPathTweener();

		Poolable poolable = GetComponent<Poolable>();
		if (poolable && poolable.pool)
			poolable.ResetForPool();
		else
			gameObject.SetActive(false);
	}

	private void KillPathTweener ()
	{
		if (pathTweener != null)
		{
			pathTweener.Kill();
			pathTweener = null;
		}
	}
}
