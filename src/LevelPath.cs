/*
 * Reveals a level's path dots one at a time, then unlocks the level button. Unlock hides every dot
 * and starts a chain. Each step shows the next dot, schedules itself again after a delay shared by
 * all paths, and schedules an appear sound. When the dots run out, it calls the button's Unlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPath : MonoBehaviour {
	
	public Transform pathObjectPrefab;
	public AnimationCurve pathCurve;
	
	public List<Transform> pathObjects;
	
	public float yScale = 1;
	
	private int pathObjectIndex;
	/// <summary>
	/// Static, so LevelUnlocker sets one delay for every path.
	/// </summary>
	private static float pathObjectUnlockDelay;
	private LevelButton levelButton;
	
	public string appearSoundEvent;
	public float appearSoundDelay;
	
	public static void SetPathObjectUnlockDelay(float value) {
		pathObjectUnlockDelay = value;
	}
	
	public void Lock() {
		gameObject.SetActive(false);
	}
	
	public void Unlock(LevelButton parentButton) {
		levelButton = parentButton;
		
		gameObject.SetActive(true);
		
		for (int i = 0; i < pathObjects.Count; i++) {
			pathObjects[i].gameObject.SetActive(false);
		}
	
		UnlockNextPathObject();
	}
	
	private void UnlockNextPathObject() {
		// With three dots, this step runs four times: three reveals, then the button unlock.
		if (pathObjectIndex >= pathObjects.Count) {
			levelButton.Unlock();
			return;
		}
		
		pathObjects[pathObjectIndex].gameObject.SetActive(true);
		pathObjectIndex++;
		Invoke("UnlockNextPathObject", pathObjectUnlockDelay);
		Invoke("PlayAppearSound", appearSoundDelay);
	}
	
	private void PlayAppearSound() {
		SoundManager.PlaySound(appearSoundEvent);
	}
}
