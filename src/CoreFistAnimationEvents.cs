/*
 * Relays animation events to the linked fist and to the camera: pipe spawning, stopping the aim,
 * camera shake and the end of a side attack.
 */
using UnityEngine;

public class CoreFistAnimationEvents : MonoBehaviour {
	public CoreFist coreFist;
	public bool secondaryFist;
	public float shakeAmount;
	public float shakeTime;
	
	public void SpawnFromPipes () {
		coreFist.SpawnFromPipes ();
	}
	
	public void EndSideAttack () {
		// A fist marked secondary does not pass the end of a side attack on.
		if (!secondaryFist)
			coreFist.EndSideAttack ();
	}
	
	public void StopAiming () {
		coreFist.StopAiming ();
	}
	
	public void ShakeCamera () {
		// A shakeAmount of zero or less skips the shake; otherwise the main camera must have a
		// CameraFollow component.
		if (shakeAmount > 0)
			Camera.main.GetComponent<CameraFollow>().Shake (shakeAmount, shakeTime);
	}
}
