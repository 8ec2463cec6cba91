/*
 * Plays a music event only while no SongLock holds the static lock shared by all instances, until
 * ReleaseLock plays the stop event.
 */
using UnityEngine;

public class SongLock : MonoBehaviour 
{
	public string musicEvent;
	public string musicStopEvent;

	static private bool musicLocked = false;
	
	/*** Public Methods ***/
	
	public void PlayMusic ()
	{
		if (musicLocked)
			return;
		
		SoundManager.PlaySound(musicEvent);
		
		musicLocked = true;
	}


	public void ReleaseLock ()
	{
		SoundManager.PlaySound(musicStopEvent);
		
		musicLocked = false;
	}
}
