/*
 * Each call moves on to the next star of the level button and plays the sound only if that star is
 * shown.
 */
using UnityEngine;

public class StarSoundPlayer : MonoBehaviour
{
	public LevelButton levelButton;
	
	private int soundsPlayed;
	
	public void PlayStarSound(string soundEventName)
	{
		if(levelButton.stars[soundsPlayed].gameObject.activeSelf)
		{
			SoundManager.PlayParentedSound(soundEventName, gameObject);
		}
		soundsPlayed++;
	}
}
