/*
 * Parents the Ninja to the lift when the HandleNinjaParenting signal arrives while he is inside,
 * and unparents him on exit. Each physics step also unparents him while he attacks or is dead.
 */
using UnityEngine;

public class LiftNinjaParenter : MonoBehaviour {
	public Transform lift;

	bool ninjaIn;

	Ninja ninja;
	void Start() {
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}

	void FixedUpdate() {
		if (!ninjaIn) {
			return;
		}
		if (ninja.AttackInProgress || ninja.Dead) {
			ninja.transform.parent = null;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!other.GetComponent<Ninja> ()) return;
		ninjaIn = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		if (!other.GetComponent<Ninja> ()) return;
		other.transform.parent = null;
		ninjaIn = false;
	}

	[Signal]
	void HandleNinjaParenting() {
		if (ninjaIn) {
			ninja.transform.parent = lift;
		}
	}
}
