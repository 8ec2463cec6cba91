using UnityEngine;

public class LevelSong : MonoBehaviour {
		public string startEvent;
		public string stopEvent;
		private static bool restartWithDeath;

		private static string previousStopEvent = string.Empty;

		/// <summary>
		/// A death restart skips the call once, so the music keeps playing. Otherwise the previous
		/// level's stop event plays only if it differs from this level's.
		/// </summary>
		void Start () {
				if (restartWithDeath) {
						restartWithDeath = false;
						return;
				}

				if (previousStopEvent != stopEvent) {
						SoundManager.PlaySound(previousStopEvent);
				}
				SoundManager.PlaySound(startEvent);
				previousStopEvent = stopEvent;
		}

		//Call StopMusic when the level ends
		public void StopMusic () {
				SoundManager.PlaySound(stopEvent);
		}

		//This level is being restarted by a death, so don't stop the music when it exits
		public static void LevelRestartedWithDeath () {
				restartWithDeath = true;
		}
}
