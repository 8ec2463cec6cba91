/*
 * Disables its object on wake unless LevelManager.HighestLevel reaches requiredLevel.
 */
using UnityEngine;
using SmartLocalization;

public class ActivateByLevelNumber : MonoBehaviour {
	public int requiredLevel;
	
	void Awake () {
		if(LevelManager.HighestLevel < requiredLevel) {
			gameObject.SetActive(false);
		}
	}
}
