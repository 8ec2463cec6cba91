/*
 * Starts the dragon encounter when something enters its trigger: the dragon lurks at a spot
 * unflipped, music plays, and the fish spawners, rising waste and pipe signal each start after
 * their own delay via Invoke.
 */
using UnityEngine;

public class ToxicDragonIntro : MonoBehaviour {

	public Signal pipeSignal;
	public Transform lurkSpot;
	public ToxicDragon toxicDragon;
	public string musicEvent;
	public PlatformMover risingWaste;
	public FishSpawner[] fishSpawners;
	public float fishSpawnerStartDelay;
	public float risingWasteDelay;
	public float pipeDelay;

	void Awake () {
		ToggleFishSpawners(false);
		risingWaste.enabled = false;
	}

	void OnTriggerEnter2D (Collider2D other) {
		toxicDragon.Lurk(lurkSpot, false);
		Invoke("ActivateFishSpawners", fishSpawnerStartDelay);
		Invoke("ActivateRisingWaste", risingWasteDelay);
		Invoke("ActivatePipe", pipeDelay);
		// Disabling the trigger keeps later entries from queueing the delayed activations again.
		GetComponent<Collider2D>().enabled = false;
		SoundManager.PlaySound(musicEvent);
	}

	void ActivatePipe () {
		pipeSignal.Invoke();
	}

	void ActivateRisingWaste () {
		risingWaste.enabled = true;
	}

	void ActivateFishSpawners () {
		ToggleFishSpawners(true);
	}

	void ToggleFishSpawners (bool value) {
		for (int i = 0; i < fishSpawners.Length; i ++) {
			fishSpawners[i].GetComponent<Collider2D>().enabled = value;
			fishSpawners[i].gameObject.SetActive(value);
		}
	}
}
