/*
 * One stage of the pipe puzzle. Activate schedules its wastefall, fish spawner and scaling waste
 * mover, each after its own delay, through string-named Invoke. The wasteFallOn flag means
 * StartWasteFall or StopWasteFall is sent only when the state actually changes.
 */
using UnityEngine;

public class DoubleWastePipePuzzlePart : MonoBehaviour {
	public float wasteMoverDelay;
	public float wastefallDelay;
	public float fishSpawnerDelay;

	public Wastefall wasteFall;
	public PlatformMover scalingWasteMover;
	public FishSpawner fishSpawner;

	bool wasteFallOn;

	public void Activate()
	{
		ActivateWasteFallWithDelay();
		Invoke("ActivateFishSpawner",fishSpawnerDelay);
		Invoke("ActivateWasteMover",wasteMoverDelay);
    }

	public void ActivateWasteFallWithDelay()
	{
		// If this is called twice within the delay, two ActivateWasteFall calls are queued, but
		// the flag lets only the first one send.
		Invoke ("ActivateWasteFall", wastefallDelay);
	}
	
	void ActivateWasteMover() {
		scalingWasteMover.ActivateOpen ();
	}

	void ActivateWasteFall() {
		if (wasteFallOn) {
			return;
		}
		wasteFallOn = true;
		wasteFall.SendMessage ("StartWasteFall");
	}

	void ActivateFishSpawner() {
		fishSpawner.activated = true;
	}

	public void DeactivateWastefall() {
		if (!wasteFallOn) {
			return;
		}
		wasteFallOn = false;
		wasteFall.SendMessage ("StopWasteFall");
	}

	[Signal]
	void SignalDeactivateWasteFall() {
		DeactivateWastefall ();
	}

	public void ResetTriggers() {
		wasteFall.animator.ResetTrigger ("Stop");
		wasteFall.animator.ResetTrigger("Start");
	}
}
