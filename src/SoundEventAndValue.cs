/*
 * A serializable event name with a number, used by NinjaDropSounds as a height threshold.
 */
using UnityEngine;

[System.Serializable]
public class SoundEventAndValue {
		public string soundEvent;
		public float value;
}
