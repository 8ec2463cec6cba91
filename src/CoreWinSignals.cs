/*
 * Each physics step watches the black spirit; once its object is inactive, the script fires every
 * signal and disables itself, so the signals fire only once.
 */
using UnityEngine;

public class CoreWinSignals : MonoBehaviour {

	public Signal[] signals;
	public CoreBlackSpirit blackSpirit;
	
	void FixedUpdate () {
		// activeSelf reads the object's own flag and ignores whether a parent is inactive.
		if (!blackSpirit.gameObject.activeSelf) {
			for (int i = 0; i < signals.Length; i ++) {
				signals[i].Invoke ();
			}
			enabled = false;
		}
		
	}
}
