using UnityEngine;

public class BobcatCannonFire : MonoBehaviour {

	/// <summary>
	/// Holds references only; there is no firing logic.
	/// </summary>
	public Transform projectile;
	public Transform firePoint;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
