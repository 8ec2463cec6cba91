/*
 * When an object with a lurk event enters, sends the dragon to its spot with that event's flip and
 * jump force.
 */
using UnityEngine;

public class ToxicDragonLurkSensor : MonoBehaviour {

	public ToxicDragon toxicDragon;

	void OnTriggerEnter2D (Collider2D other) {
		ToxicDragonLurkEvent lurkEvent = other.GetComponent<ToxicDragonLurkEvent>();
		if (lurkEvent) {
			toxicDragon.Lurk(lurkEvent.lurkSpot, lurkEvent.flip);
			toxicDragon.jumpForce = lurkEvent.jumpForce;
		}
	}
}
