/*
 * Pauses by zeroing the time scale while keeping the old scale for UnPause; a repeated Pause keeps
 * the first saved value. RealDeltaTime undoes the scaling: a scale of 0.5 with a delta of 0.01
 * gives 0.02, and a paused game gives 0.
 */
using UnityEngine;

public static class TimeManager {

	private static float timeScaleOnPause = 1f;

	public static void Pause() {
		if(Time.timeScale == 0)
			return;

		timeScaleOnPause = Time.timeScale;
		Time.timeScale = 0f;
	}

	public static void UnPause() {
		Time.timeScale = timeScaleOnPause;
	}

	public static float RealDeltaTime {
		get {
			if(Time.timeScale <= 0)
				return 0;
			else
				return Time.deltaTime / Time.timeScale;
		}
	}
}
