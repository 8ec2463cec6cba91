/*
 * Base for anything on the map that MapInputManager activates when a press and a release land on
 * it.
 */
using UnityEngine;

public abstract class MapButton : MonoBehaviour {
	
	public abstract void Activate();
}
