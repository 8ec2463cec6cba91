// Stand-in for the Fabric audio middleware's GroupComponent: a group of sounds with its mute and pitch; no sound.
using UnityEngine;

namespace Fabric {
	public class GroupComponent : MonoBehaviour {
		[SerializeField] bool mute;
		[SerializeField] float pitch = 1f;

		public bool Mute { get { return mute; } set { mute = value; } }
		public float Pitch { get { return pitch; } set { pitch = value; } }
	}
}
