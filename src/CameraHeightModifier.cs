/*
 * Any collider entering this trigger writes its vertical offset and smoothing time into the main
 * camera's CameraFollow, which is looked up once at Start.
 */
using UnityEngine;


public class CameraHeightModifier : MonoBehaviour {
	private CameraFollow cameraFollow;

	public float cameraYOffset = 2f;
	public float cameraYSmoothTime = 0.2f;

	void Start () {
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		ChangeCameraSettings();
	}

	public void ChangeCameraSettings() {
		cameraFollow.yOffset = cameraYOffset;
		cameraFollow.yFollowSmoothTime = cameraYSmoothTime;
	}
}
