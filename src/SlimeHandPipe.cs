/*
 * Flips a platform rotator between two orientations on a signal, keeping only the spawner that
 * matches the current orientation active. While the rotator is in motion and the main entrance, if
 * assigned, is occupied, each physics step asks every pipe entrance to check for fast death.
 */
using UnityEngine;

public class SlimeHandPipe : MonoBehaviour {

	public PlatformRotator platformRotator;
	public SlimeHandPipeSpawner connectionSpawner;
	public SlimeHandPipeSpawner alternateConnectionSpawner;
	public SlimeHandPipeEntrance[] pipeEntrances;
	public SlimeHandPipeEntrance mainEntrance;

	private bool rotated;

	void Awake () {
	 	alternateConnectionSpawner.gameObject.SetActive(false);
	}

	void FixedUpdate () {
		HandleFastDeath();
	}

	void HandleFastDeath () {
		if (platformRotator.motion.Off || platformRotator.motion.MotionTime == 0) return;
		if (mainEntrance && !mainEntrance.Occupied) return;
		for (int i = 0; i < pipeEntrances.Length; i ++) {
			pipeEntrances[i].CheckFastDeath();
		}
	}

	[Signal]
	void Rotate () {
		if (!rotated) platformRotator.SendMessage("Rotate");
		else platformRotator.SendMessage("RotateBackwards");
		// Alternating the flag means every second signal sends RotateBackwards, returning the
		// platform to its start.
		rotated =! rotated;
		SlimeHandPipeSpawner temp = connectionSpawner;
		connectionSpawner = alternateConnectionSpawner;
	 	alternateConnectionSpawner = temp;
	 	connectionSpawner.gameObject.SetActive(true);
	 	alternateConnectionSpawner.gameObject.SetActive(false);
	}
}
