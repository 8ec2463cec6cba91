/*
 * Same sound logic, driven by the PlatformRotator motion on this object.
 */
using UnityEngine;

public class PlatformRotatorSounds : PlatformMoverSounds {
		protected override void GetMotion () {
				motion = GetComponent<PlatformRotator>().motion;
		}
}
