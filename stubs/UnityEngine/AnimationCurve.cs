// Stand-in for Unity's UnityEngine.AnimationCurve and Keyframe: a curve of keys evaluated as Unity
// does, cubic Hermite between keys with their tangents, clamped before the first key and clamped,
// looped or ping-ponged after the last.
using System;

namespace UnityEngine {
	[Serializable]
	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	[Serializable]
	public class AnimationCurve {
		Keyframe[] sortedKeys = new Keyframe[0];

		/// <summary>How the curve goes on after its last key: clamped, looping or ping-ponging.</summary>
		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys {
			get { return (Keyframe[])sortedKeys.Clone(); }
			set {
				sortedKeys = (Keyframe[])(value ?? new Keyframe[0]).Clone();
				Array.Sort(sortedKeys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length => sortedKeys.Length;
		public Keyframe this[int index] => sortedKeys[index];

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0));
		}

		public float Evaluate(float time) {
			Keyframe[] k = sortedKeys;
			if (k.Length == 0) return 0;
			// Before the first key this stub always clamps to the first key's value, while Unity's
			// curve also has a preWrapMode that can loop or ping-pong there.
			if (time <= k[0].time) return k[0].value;
			float first = k[0].time, span = k[k.Length - 1].time - first;
			if (time > first + span && span > 0) {
				if (postWrapMode == WrapMode.Loop) time = first + Mathf.Repeat(time - first, span);
				else if (postWrapMode == WrapMode.PingPong) time = first + Mathf.PingPong(time - first, span);
			}
			if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
			int i = 0;
			while (time > k[i + 1].time) i++;
			Keyframe a = k[i], b = k[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
				+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
