/*
 * Freezes the time scale to 0 for a duration measured in real time. Update then sets the scale
 * back to 1, not to its earlier value, and marks the stop as over with -1.
 */
using UnityEngine;

public class TimeStopper : MonoBehaviour {
	private float timeOfTimeStop = -1;
	private float durationOfTimeStop = -1;

	void Update () {
		if(timeOfTimeStop > 0) {
			// Real time keeps running while the time scale is 0, so the end of the stop can still
			// be detected.
			if(Time.realtimeSinceStartup - timeOfTimeStop > durationOfTimeStop) {
				Time.timeScale = 1f;
				timeOfTimeStop = -1;
			}
		}

	}

	public void StopTime(float duration) {
		Time.timeScale = 0f;
		
		timeOfTimeStop = Time.realtimeSinceStartup;
		durationOfTimeStop = duration;
	}
}
