/*
 * On each physics step, lets the sibling PlaySoundFromAnimation play sounds only while the
 * player's Ninja is alive.
 */
using UnityEngine;

public class FlowerDeathSoundHack : MonoBehaviour
{
	private PlaySoundFromAnimation playSoundFromAnimation;
	private Ninja ninja;

	private void Start ()
	{
		playSoundFromAnimation = GetComponent<PlaySoundFromAnimation> ();
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}

	private void FixedUpdate ()
	{
		playSoundFromAnimation.soundAllowed = !ninja.Dead;
	}
}
