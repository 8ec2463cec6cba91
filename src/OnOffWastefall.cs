/*
 * Toggles the waste fall on this object endlessly, off after offDelay and back on after onDelay,
 * through messages that Wastefall handles.
 */
using UnityEngine;

public class OnOffWastefall : MonoBehaviour {
	public float onDelay=1.0f;
	
	public float offDelay=1.0f;
	
	
	// Use this for initialization
	void Start () {
		Invoke("TurnOff", offDelay);
	}
 
	
	void TurnOff(){
		SendMessage("StopWasteFall");
		Invoke("TurnOn", onDelay);
	}
	
	void TurnOn(){
		SendMessage("StartWasteFall");
		Invoke("TurnOff",offDelay);
	}
}
