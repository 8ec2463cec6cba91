/*
 * Holds two text references, while Start and FixedUpdate are empty, so it adds no behaviour.
 */
using UnityEngine;

public class KarmaForTimeAndCombo : MonoBehaviour {

	public TextMesh timeKarmaText;
	public TextMesh comboKarmaText;
	
	void Start () {
	
	}
	
	void FixedUpdate () {
	
	}
}
