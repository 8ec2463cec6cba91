// Stand-in for the HOTween tweening library's HOTween: starts tweens and runs them each frame from a hidden behaviour.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween {
	public static class HOTween {
		public static bool showPathGizmos;
		static readonly List<Tweener> tweens = new List<Tweener>();
		static HOTweenRunner runner;

		public static Tweener To(object target, float duration, TweenParms parms) {
			Tweener tweener = new Tweener(target, duration, parms);
			tweens.Add(tweener);
			if (!runner) {
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTweenRunner>();
			}
			return tweener;
		}

		internal static void Remove(Tweener tweener) {
			tweens.Remove(tweener);
		}

		internal static void Advance(float deltaTime) {
			foreach (Tweener tweener in tweens.ToArray())
				if (tweens.Contains(tweener)) tweener.Advance(deltaTime);
		}
	}

	// Driven by the engine's frame loop, on an object kept across scene loads.
	internal class HOTweenRunner : MonoBehaviour {
		void Update() {
			HOTween.Advance(Time.deltaTime);
		}
	}
}
