// Stand-in for the Fabric audio middleware's AudioComponent: keeps what plays, its pitch, volume and mute; no sound.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric {
	public class AudioComponent : MonoBehaviour {
		[SerializeField] float pitch = 1f;
		[SerializeField] float pitchRandomization;
		[SerializeField] float volume = 1f;
		// The parent of each sound playing (null for one posted without a parent).
		readonly List<GameObject> playing = new List<GameObject>();
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public float Pitch { get { return pitch; } set { pitch = value; } }
		public float PitchRandomization { get { return pitchRandomization; } set { pitchRandomization = value; } }
		public float Volume { get { return volume; } set { volume = value; } }
		// The pitch of the latest play: Pitch moved by up to PitchRandomization either way.
		public float PlayedPitch { get; private set; }
		public Dictionary<string, float> Parameters { get { return parameters; } }
		public List<GameObject> Playing { get { Prune(); return playing; } }
		public bool IsPlaying { get { return Playing.Count > 0; } }

		// Muted when a group above it (or on its own object) is muted.
		public bool Muted {
			get {
				for (Transform t = transform; t; t = t.parent) {
					GroupComponent group = t.GetComponent<GroupComponent>();
					if (group && group.Mute) return true;
				}
				return false;
			}
		}

		internal void Play(GameObject parent) {
			Prune();
			if (!playing.Contains(parent)) playing.Add(parent);
			PlayedPitch = pitch + UnityEngine.Random.Range(-pitchRandomization, pitchRandomization);
		}

		internal void Stop(GameObject parent) {
			if ((object)parent != null) playing.Remove(parent);
			else playing.Clear();
		}

		// A sound stops with its parent.
		void Prune() {
			playing.RemoveAll(p => (object)p != null && !p);
		}
	}
}
