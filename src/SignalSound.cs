/*
 * Signal handlers that play startEvent or stopEvent. With parentSound on, they are parented to
 * optionalParent when it is set, otherwise to this object; with it off, they play unparented.
 */
using UnityEngine;

public class SignalSound : MonoBehaviour {
		public string startEvent;
		public string stopEvent;
		public GameObject optionalParent;
		public bool parentSound = true;
	
		[Signal]
		void StartSound () {
				if (!parentSound) {
						SoundManager.PlaySound(startEvent);
				}
				else {
						SoundManager.PlayParentedSound(startEvent, optionalParent ? optionalParent : gameObject);
				}
		}

		[Signal]
		void Stop () {
				if (!parentSound) {
						SoundManager.PlaySound(stopEvent);
				}
				else {
						SoundManager.PlayParentedSound(stopEvent, optionalParent ? optionalParent : gameObject);
				}
		}
}
