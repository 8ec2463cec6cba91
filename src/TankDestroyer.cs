/*
 * When the collider named counterPart enters, plays the destruction sounds, hides the real tank
 * and pipe, detaches and splits the fake tank, resets the mover and disables its own trigger so it
 * fires once.
 */
using UnityEngine;

public class TankDestroyer : MonoBehaviour 
{
	public string counterPart;
	public string soundEvent;
	public string tankSoundStopEvent;
	public GameObject realTank;
	public GameObject motorSoundObject;
	public Splitter fakeTankSplitter;
	public GameObject pipe;
	public Mover mover;

	/*** MonoBehaviour Messages ***/

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.name != counterPart) return;

		SoundManager.PlayParentedSound (soundEvent, gameObject);
		SoundManager.PlayParentedSound (tankSoundStopEvent, motorSoundObject);

		realTank.gameObject.SetActive(false);
		pipe.SetActive (false);
		fakeTankSplitter.splitToPieces.transform.parent = null;
		fakeTankSplitter.splitToPieces.gameObject.SetActive(true);
		fakeTankSplitter.Split();

		mover.ResetMover();

		// A zero-delay Invoke still runs after this callback, giving the mover a second reset
		// later.
		Invoke("ResetMoverAgain", 0f);

		GetComponent<Collider2D>().enabled = false;
	}

	/*** Private Methods ***/
	void ResetMoverAgain(){
    	mover.ResetMover();
	}
}
