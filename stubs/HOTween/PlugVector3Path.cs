// Stand-in for the HOTween tweening library's PlugVector3Path: a path through points, from the property's value at start.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Plugins {
	public class PlugVector3Path {
		const int SamplesPerSegment = 20;
		readonly Vector3[] points;
		readonly AnimationCurve easeCurve;
		readonly bool isRelative;
		readonly PathType pathType;
		internal bool orient;
		internal bool closed;

		public PlugVector3Path(Vector3[] path, AnimationCurve easeCurve, bool isRelative = false, PathType pathType = PathType.Curved) {
			points = path;
			this.easeCurve = easeCurve;
			this.isRelative = isRelative;
			this.pathType = pathType;
		}

		// Turns a Transform target's forward along the path.
		public PlugVector3Path OrientToPath() {
			orient = true;
			return this;
		}

		// Goes on from the last point back to the start.
		public PlugVector3Path ClosePath() {
			closed = true;
			return this;
		}

		internal float Ease(EaseType ease, float t) {
			return ease == EaseType.AnimationCurve && easeCurve != null ? easeCurve.Evaluate(t) : t;
		}

		// The path as a dense polyline (Catmull-Rom through the points for Curved), measured so it can
		// be walked by length.
		internal Vector3[] Build(Vector3 start, out float[] lengths) {
			List<Vector3> knots = new List<Vector3>();
			knots.Add(start);
			foreach (Vector3 p in points) {
				Vector3 point = isRelative ? start + p : p;
				if (point != knots[knots.Count - 1]) knots.Add(point);
			}
			if (closed && knots.Count > 1 && knots[knots.Count - 1] != start) knots.Add(start);
			int n = knots.Count;
			List<Vector3> line = new List<Vector3>();
			line.Add(knots[0]);
			for (int i = 0; i < n - 1; i++) {
				Vector3 p0 = i > 0 ? knots[i - 1] : (closed && n > 2 ? knots[n - 2] : knots[0]);
				Vector3 p3 = i + 2 < n ? knots[i + 2] : (closed && n > 2 ? knots[1] : knots[n - 1]);
				for (int s = 1; s <= SamplesPerSegment; s++) {
					float t = (float)s / SamplesPerSegment;
					line.Add(pathType == PathType.Linear ? Vector3.Lerp(knots[i], knots[i + 1], t) : CatmullRom(p0, knots[i], knots[i + 1], p3, t));
				}
			}
			lengths = new float[line.Count];
			for (int i = 1; i < line.Count; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(line[i - 1], line[i]);
			return line.ToArray();
		}

		static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
			float t2 = t * t, t3 = t2 * t;
			return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
		}
	}
}
