/*
 * Any collider entering asks the main camera's CameraFollow to move toward targetSize at
 * lerpSpeed.
 */
using UnityEngine;


public class CameraSizeChanger : MonoBehaviour {
	public float targetSize;
	public float lerpSpeed;

	void OnTriggerEnter2D (Collider2D other) {
		Camera.main.GetComponent<CameraFollow>().ChangeCameraSize(targetSize,lerpSpeed);
	}
}
