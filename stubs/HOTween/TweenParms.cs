// Stand-in for the HOTween tweening library's TweenParms: what a tween moves, its ease, loops and step callback.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween {
	public enum PathType { Linear, Curved }

	// Linear is the default; AnimationCurve eases by the path plugin's curve.
	public enum EaseType { Linear, AnimationCurve }

	public class TweenParms {
		internal readonly List<KeyValuePair<string, PlugVector3Path>> props = new List<KeyValuePair<string, PlugVector3Path>>();
		internal EaseType ease = EaseType.Linear;
		internal Action onStepComplete;
		internal int loops = 1;

		public TweenParms Prop(string propName, PlugVector3Path plugin) {
			props.Add(new KeyValuePair<string, PlugVector3Path>(propName, plugin));
			return this;
		}

		public TweenParms Ease(EaseType easeType) {
			ease = easeType;
			return this;
		}

		public TweenParms OnStepComplete(Action function) {
			onStepComplete = function;
			return this;
		}

		// -1 loops forever; each loop restarts from the beginning.
		public TweenParms Loops(int count) {
			loops = count;
			return this;
		}
	}
}
