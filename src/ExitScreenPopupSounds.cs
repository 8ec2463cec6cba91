/*
 * Exit screen sound callbacks. Each takes an event name and plays it only when the main camera's
 * ScoreManager reports the matching result: a new best time or large spirit for the popup, enough
 * time, enough spirits, or both for three stars.
 */
using UnityEngine;

public class ExitScreenPopupSounds : MonoBehaviour {
		private ScoreManager scoreManager;
	
		void Awake () {
				scoreManager = Camera.main.GetComponent<ScoreManager>();
		}

		public void PlayPopupSound (string eventName) {
				if (scoreManager.NewBestTime || scoreManager.IsLargeSpiritFound) {
						SoundManager.PlaySound(eventName);
				}
		}

		public void PlayTimeStarSound (string eventName) {
				if (scoreManager.SufficientTime) {
						SoundManager.PlayParentedSound(eventName, gameObject);
				}
		}

		public void PlayScoreStarSound (string eventName) {
				if (scoreManager.SufficientSpirits) {
						SoundManager.PlayParentedSound(eventName, gameObject);
				}
		}

		public void PlayThreeStarSound (string eventName) {
				if (scoreManager.SufficientSpirits && scoreManager.SufficientTime) {
						SoundManager.PlayParentedSound(eventName, gameObject);
				}
		}
}
