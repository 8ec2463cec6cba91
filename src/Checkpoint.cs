/*
 * Any collider touching this trigger disables it and makes it the static current checkpoint.
 * Respawn then moves the Ninja here and calls ResetterForCheckpoint.ResetAll.
 */
using UnityEngine;


public class Checkpoint : MonoBehaviour {
	public static Checkpoint currentCheckpoint;

	public bool startPoint;

	Ninja ninja;

	void Start() {
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}

	void OnTriggerEnter2D(Collider2D other) {
		enabled = false;
		GetComponent<Collider2D> ().enabled = false;
		currentCheckpoint = this;
	}

	public void Respawn() {
		if (startPoint) {
			// Only the start point resets the run timer on the main camera's ScoreManager.
			Camera.main.GetComponent<ScoreManager>().ResetTime();
		}
		ninja.Respawn (transform.position);
		ResetterForCheckpoint.ResetAll ();
	}

	/// <summary>
	/// Re-enables the collider so this checkpoint can be taken again.
	/// </summary>
	[Signal]
	void TurnCheckpointOn() {
		GetComponent<Collider2D> ().enabled = true;
	}
}
