/*
 * Plays sounds at set points of a platform's CurveTicker motion. Forward motion plays the next
 * open sound once MotionTime reaches its time. Any other direction plays the next close sound once
 * MotionTime falls to its time. Each handler also steps the other list's index back when motion
 * crosses that list's previous entry again. A sound passed one way is therefore played again after
 * the motion crosses it the other way.
 */
using UnityEngine;

public class PlatformMoverSounds : MonoBehaviour {
		public GameObject optionalSoundParent;
		public CurveTickerSound[] openSounds;
		public CurveTickerSound[] closeSounds;
		protected CurveTicker motion;
		private int nextOpenSound;
		private int nextClosedSound;
		private float previousTime;
		protected GameObject soundParent;

		protected virtual void Start () {
				GetMotion();
				previousTime = motion.MotionTime;
				soundParent = optionalSoundParent ? optionalSoundParent : gameObject;
		}

		protected virtual void GetMotion () {
				motion = GetComponent<PlatformMover>().motion;
		}

		void FixedUpdate () {
				// A jump of more than 0.9 in one step is treated as a restart, and both lists
				// begin again from their first entry.
				if (Mathf.Abs(motion.MotionTime - previousTime) > 0.9f) {
						Reset();
				}
				// Direction forward plays open sounds. Any other value plays close sounds.
				if (motion.MotionDirection == CurveTicker.Direction.forward) {
						HandleOpenSounds();
				}
				else {
						HandleCloseSounds();
				}
				previousTime = motion.MotionTime;
		}

		void Reset () {
				nextClosedSound = 0;
				nextOpenSound = 0;
		}

		void HandleCloseSounds () {
				if (closeSounds != null && nextClosedSound < closeSounds.Length) {
						CurveTickerSound sound = closeSounds[nextClosedSound];
						if (motion.MotionTime <= sound.time) {
								SoundManager.PlayParentedSound(sound.soundEvent, soundParent);
								nextClosedSound++;
						}
				}
				
				if (openSounds != null) {
						int nextOpenTemp = nextOpenSound - 1;
						if (nextOpenTemp < 0) {
								return;
						}
						if (motion.MotionTime <= openSounds[nextOpenTemp].time) {
								nextOpenSound--;
						}
				}
		}

		void HandleOpenSounds () {
				if (openSounds != null && nextOpenSound < openSounds.Length) {
						CurveTickerSound sound = openSounds[nextOpenSound];
						if (motion.MotionTime >= sound.time) {
								SoundManager.PlayParentedSound(sound.soundEvent, soundParent);
								nextOpenSound++;
						}
				}
				if (closeSounds != null) {
						// One index moves per step. For example, with close index 2 and entry 1 at
						// time 0.5, a forward MotionTime of 0.6 moves the index to 1.
						int nextClosedTemp = nextClosedSound - 1;
						if (nextClosedTemp < 0) {
								return;
						}
						if (motion.MotionTime >= closeSounds[nextClosedTemp].time) {
								nextClosedSound--;
						}
				}
		}
}
