/*
 * Holds the patrolling, hit box and damage box off while the animator's base layer is in the "BM
 * Tekno Spawn" state. The first physics step outside that state turns them on and disables this
 * component. Restart turns them off again and resumes the wait.
 */
using UnityEngine;

public class TeknoGarrizaStartDelay : MonoBehaviour {

	public GameObject ninjaDamageBox;
	public PatrollingEnemy patrollingEnemy;
	public GameObject hitBox;
	public Animator animator;

	void FixedUpdate () {
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("BM Tekno Spawn")) {
			ItemsOn ();
		}
	}

	void ItemsOn () {
		ToggleDelayedItems (true);
		enabled = false;
	}

	void ToggleDelayedItems (bool value) {
		patrollingEnemy.enabled = value;
		hitBox.SetActive (value);
		ninjaDamageBox.gameObject.SetActive (value);
	}

	public void Restart () {
		ToggleDelayedItems (false);
		enabled = true;
	}
}
