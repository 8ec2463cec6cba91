/*
 * Survives scene loads and records the scene index that was current when it started.
 */
using UnityEngine;

public class MapInfo : MonoBehaviour {
	
	[HideInInspector]
	public int previousLevel;
	
	private void Start() {
		DontDestroyOnLoad(gameObject);
		previousLevel = Application.loadedLevel;
	}
}
