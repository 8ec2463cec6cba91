/*
 * Makes the given key drop whenever anything enters this trigger; Toggle shows or hides the
 * trigger.
 */
using UnityEngine;

public class KeyDropTrigger : MonoBehaviour 
{
	public Key key;

	/*** MonoBehaviour Messages ***/

	void OnTriggerEnter2D(Collider2D other) 
	{
        key.Drop();   
	}

	public void Toggle(bool value){
        gameObject.SetActive(value);
    }
}
