/*
 * Starts the linked cannon disabled and enables it only while a 2D collider is inside this
 * trigger.
 */
using UnityEngine;

public class CannonActivationBox : MonoBehaviour {

    public Cannon cannon;

	private void Awake ()
	{
        cannon.enabled = false;
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        cannon.enabled = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        cannon.enabled = false;
    }
}
