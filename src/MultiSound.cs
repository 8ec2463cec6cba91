/*
 * At Start, picks a random clip from sounds and plays it; the upper bound is exclusive.
 */
using UnityEngine;

public class MultiSound : MonoBehaviour {
		public AudioClip[] sounds;

		void Start () {
				int random = Random.Range(0, sounds.Length);
				GetComponent<AudioSource>().clip = sounds[random];
				GetComponent<AudioSource>().Play();
		}
}
