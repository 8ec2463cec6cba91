/*
 * On first entry, halts the rising waste mover, hides the listed lurk events and disables its own
 * trigger, then each physics step eases the waste toward the target object's height, keeping its x
 * and z.
 */
using UnityEngine;

public class ToxicDragonWasteStopper : MonoBehaviour {

	public ToxicDragonLurkEvent[] disableEvents;
	public PlatformMover risingWaste;
	public Transform targetHeightObject;
	public float riseSpeed;

	/// <summary>
	/// Stays null until triggered, which keeps FixedUpdate idle.
	/// </summary>
	private Vector3? target;

	void OnTriggerEnter2D (Collider2D other) {
		target = new Vector3(risingWaste.transform.position.x, targetHeightObject.position.y, risingWaste.transform.position.z);
		GetComponent<Collider2D>().enabled = false;
		risingWaste.enabled = false;
		for (int i = 0; i < disableEvents.Length; i ++) {
			disableEvents[i].gameObject.SetActive(false);
		}
	}

	void FixedUpdate () {
		if (target == null) return;
		// Moves a fixed fraction of the remaining distance each step, so the rise slows as it
		// nears the target.
		risingWaste.transform.position = Vector3.Lerp(risingWaste.transform.position, target.Value, riseSpeed * Time.fixedDeltaTime);
	}
}
