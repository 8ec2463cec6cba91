/*
 * Empty behaviour whose Start and Update hooks do nothing when Unity calls them.
 */
using UnityEngine;

public class MoveQuad : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
