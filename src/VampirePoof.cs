/*
 * Each frame, detects the torso sprite switching to or from the bat sprite and, on each switch,
 * emits particle bursts and plays the matching transform sound. While the ninja is dead, it clears
 * the bat flag instead.
 */
using UnityEngine;

public class VampirePoof : MonoBehaviour
{
	public Sprite batTorso;
	public SpriteRenderer torsoRenderer;
	public ParticleSystem[] particleSystems;
	public int[] bursts;

	public string transformIntoBatSound = "Characters/Vampire Transform";
	public string transformIntoVampireSound = "Characters/Vampire Transform 2";

	private Ninja ninja;
	private bool wasBat;

	private void Start ()
	{
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}

	private bool IsBat {
		get {
			return torsoRenderer.sprite == batTorso;
		}
	}

	private void Update ()
	{
		if (ninja.Dead) {
			wasBat = false;
			return;
		}
		if (!wasBat && IsBat) {
			Burst (transformIntoBatSound);
		} else if (wasBat && !IsBat) {
			Burst (transformIntoVampireSound);		
		}
		wasBat = IsBat;
	}

	private void Burst (string soundEvent)
	{
		for (int i = 0; i < particleSystems.Length; i++) {
			// bursts is indexed alongside particleSystems, so it needs at least as many entries.
			particleSystems [i].Emit (bursts [i]);	
		}
		SoundManager.PlaySound (soundEvent);
	}
}
