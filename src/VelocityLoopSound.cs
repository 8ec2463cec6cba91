/*
 * Finds the Fabric AudioComponent whose EventListener listens for soundEvent and, on each physics
 * step, sets its pitch to a base pitch plus the target body's speed times velocityEffectAmount. A
 * static dictionary keeps the pitch each event first had, so later instances start from that value
 * rather than from a pitch an earlier instance left raised.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class VelocityLoopSound : MonoBehaviour 
{
	public bool playSoundAtStart = true;
	public string soundEvent;
	public string soundEventStop;
	public AudioComponent audioComponent;
	public float velocityEffectAmount;
	public Rigidbody2D targetRigidbody;
	float startPitch;
	static Dictionary<string, float> pitches;
	
	void Start () 
	{
		audioComponent = FindAudioComponent(EventManager.Instance.transform);
		if(pitches == null)
			pitches = new Dictionary<string, float>();
		if(pitches.ContainsKey(soundEvent))
			audioComponent.Pitch = pitches[soundEvent];
		else
			pitches[soundEvent] = audioComponent.Pitch;
		startPitch = audioComponent.Pitch;
			
		if(playSoundAtStart)
			SoundManager.PlayParentedSound(soundEvent, gameObject);
	}
	
	void FixedUpdate ()
	{
		if(targetRigidbody)
			audioComponent.Pitch = startPitch + targetRigidbody.velocity.magnitude * velocityEffectAmount;
	}

	AudioComponent FindAudioComponent(Transform target)
	{
		EventListener el = target.GetComponent<EventListener>();
		// Checks the node's own listener before its children, returning the first match in
		// depth-first order, or null when none matches.
		if(el && el._eventName == soundEvent)
			return target.GetComponent<AudioComponent>();
		AudioComponent ac = null;
		foreach(Transform child in target)
		{
			ac = FindAudioComponent(child);
			if(ac) return ac;
		}
		return null;
	}

	public void ChangeStartPitch(float multiplier)
	{
		// Scales only this instance's base pitch; the stored dictionary value stays as it is.
		startPitch *= multiplier;
	}
	
	public void StopSound()
	{
		SoundManager.PlayParentedSound(soundEventStop, gameObject);
	}
}
