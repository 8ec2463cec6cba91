/*
 * Enemy that turns kinematic on wake-up so physics leaves it alone. Given a path, it tweens its
 * position around that path in an endless loop with HOTween. Dying kills the tween.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class PathFlyer : Enemy {
	
	private Tweener pathTweener;
	
	public override void WakeUp () {
		base.WakeUp ();
		GetComponent<Rigidbody2D> ().isKinematic = true;
	}
	
	public void Embark (ClimberPath path) {
		Vector3[] points = path.PathPoints;

		// Loops(-1) repeats forever, ClosePath joins the last point back to the first, and the
		// easing follows the path's moveCurve.
		pathTweener = HOTween.To (transform, path.time, new TweenParms ().Prop ("position", new PlugVector3Path (points, path.moveCurve).ClosePath ()).Loops (-1).Ease(EaseType.AnimationCurve));

	}

	void KillPathTweener () {
		if (pathTweener != null) {
			pathTweener.Kill ();
		}
	}

	protected override void Die (float delay) {
		base.Die (delay);
		KillPathTweener ();
	}
}
