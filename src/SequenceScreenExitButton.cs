/*
 * Exit button of the sequence screen: plays a sound, moves the map and shadow bug to the exit
 * place if one was set, flips the scroll back to the map and hides itself.
 */
using UnityEngine;

public class SequenceScreenExitButton : MapButton 
{
	private Transform shadowBugExitPlace;

	public MapBase mapBase;
	public MapShadowBug shadowBug;
	public ScrollAnimations scrollAnimations;
	public string soundEvent = "Map/Click";

	public override void Activate()
	{
		SoundManager.PlaySound(soundEvent);

		if (shadowBugExitPlace)
		{
			mapBase.MoveToPosition(shadowBugExitPlace.parent.position);
			shadowBug.MoveTo(shadowBugExitPlace.position);
		}

		scrollAnimations.FlipPage(null);
		gameObject.SetActive(false);
	}

	public void SetExitPlace(Transform place)
	{
		shadowBugExitPlace = place;
	}
}
