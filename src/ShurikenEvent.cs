/*
 * Keeps an exit screen reference, but ShootShuriken has an empty body, so calling it has no
 * effect.
 */
using UnityEngine;

public class ShurikenEvent : MonoBehaviour {
	
	public ExitScreen exitScreen;
	
	public void ShootShuriken(){
	}

}
