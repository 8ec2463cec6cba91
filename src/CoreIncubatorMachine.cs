/*
 * Each physics step checks whether every shell is dead; once all are, it splits the splitter once
 * and disables itself.
 */
using UnityEngine;

public class CoreIncubatorMachine : MonoBehaviour {
	public Splitter splitter;
	public GarrizaShell[] muroshells;
	
	
	void FixedUpdate () {
		for (int i = 0; i < muroshells.Length; i ++) {
			// Any living shell ends the check for this step, and an empty array splits on the
			// first step.
			if (!muroshells[i].Dead)
				return;
		}
		splitter.Split ();
		enabled = false;
	}
}
