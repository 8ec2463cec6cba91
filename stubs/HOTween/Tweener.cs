// Stand-in for the HOTween tweening library's Tweener: moves its target's property along the path each frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween {
	public class Tweener {
		class Track {
			public PropertyInfo property;
			public FieldInfo field;
			public PlugVector3Path plugin;
			public Vector3[] line;
			public float[] lengths;
		}

		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly List<Track> tracks = new List<Track>();
		float elapsed;
		int loopsDone;

		internal Tweener(object target, float duration, TweenParms parms) {
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (KeyValuePair<string, PlugVector3Path> prop in parms.props) {
				Track track = new Track { plugin = prop.Value };
				track.property = target.GetType().GetProperty(prop.Key, flags);
				if (track.property == null) track.field = target.GetType().GetField(prop.Key, flags);
				if (track.property == null && track.field == null)
					throw new ArgumentException("HOTween: " + target.GetType().Name + " has no property " + prop.Key);
				Vector3 start = (Vector3)(track.property != null ? track.property.GetValue(target) : track.field.GetValue(target));
				track.line = prop.Value.Build(start, out track.lengths);
				tracks.Add(track);
			}
		}

		public void Kill() {
			HOTween.Remove(this);
		}

		// Moves time on; at the end of each loop the step callback runs, after the last one the tween ends.
		internal void Advance(float deltaTime) {
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if ((object)unityTarget != null && !unityTarget) {
				Kill();
				return;
			}
			elapsed += deltaTime;
			while (duration <= 0f || elapsed >= duration) {
				Apply(1f);
				loopsDone++;
				bool last = duration <= 0f || (parms.loops >= 0 && loopsDone >= parms.loops);
				if (last) Kill();
				else elapsed -= duration;
				if (parms.onStepComplete != null) parms.onStepComplete();
				if (last) return;
			}
			Apply(elapsed / duration);
		}

		void Apply(float time) {
			foreach (Track track in tracks) {
				float f = track.plugin.Ease(parms.ease, time);
				f = track.plugin.closed ? f - Mathf.Floor(f) : Mathf.Clamp01(f);
				Vector3 direction;
				Vector3 position = PointAt(track, f, out direction);
				if (track.property != null) track.property.SetValue(target, position);
				else track.field.SetValue(target, position);
				Transform transform = target as Transform;
				if (track.plugin.orient && transform && direction.sqrMagnitude > 0f) {
					Vector3 up = Vector3.Cross(direction, Vector3.up).sqrMagnitude > 1e-8f ? Vector3.up : Vector3.back;
					transform.rotation = Quaternion.LookRotation(direction, up);
				}
			}
		}

		// The point at a fraction of the path's length, and the path's direction there.
		static Vector3 PointAt(Track track, float fraction, out Vector3 direction) {
			Vector3[] line = track.line;
			float[] lengths = track.lengths;
			direction = Vector3.zero;
			if (line.Length < 2) return line[0];
			float distance = fraction * lengths[lengths.Length - 1];
			int i = 1;
			while (i < line.Length - 1 && lengths[i] < distance) i++;
			direction = (line[i] - line[i - 1]).normalized;
			float span = lengths[i] - lengths[i - 1];
			return span > 0f ? Vector3.Lerp(line[i - 1], line[i], (distance - lengths[i - 1]) / span) : line[i];
		}
	}
}
