/*
 * Wraps the Fabric EventManager in static calls that go through the most recently awakened
 * instance. Sounds played on a GameObject are recorded so that ClearParentedSounds can stop them
 * all; it also sets the static locked flag. While locked, parented requests are queued. The next
 * instance's Awake unlocks after 0.2 seconds and replays the queued sounds whose objects still
 * exist. SFX mute lives in a static flag and in the saved settings, and is reapplied to the groups
 * found under FabricDestroyer's object.
 */
using System.Collections.Generic;
using UnityEngine;
using Fabric;

public class SoundManager: MonoBehaviour 
{
	/// <summary>
	/// Set by each Awake; every static member except the play and pitch calls reaches through it,
	/// so they need an awakened manager.
	/// </summary>
	static SoundManager soundManager;
	public string levelSoundsName = "Level Sounds";
	Fabric.GroupComponent sfxGroup;
	Fabric.GroupComponent musicGroup;
	Fabric.GroupComponent levelSoundsGroup;
	List<GameObjectAndString> parentedSounds;
	static bool soundMuted = false;
	
	public static bool locked;
	static List<GameObjectAndString> lockSounds;
	
	/// <summary>
	/// Both require the groups to have been found in Awake.
	/// </summary>
	public static bool SoundEffectsMuted { get{ return soundManager.sfxGroup.Mute; } }
	public static bool MusicMuted { get{ return soundManager.musicGroup.Mute; } }
	
	void Awake()
	{
		soundManager = this;
		if(parentedSounds == null)
			parentedSounds = new List<GameObjectAndString>();
		// Groups are looked up only when a Fabric EventManager exists; otherwise they stay null,
		// and the null-checked mute paths skip them.
		if(EventManager.Instance)
		{
			// transform.Find with a plain name looks only at direct children, so these groups must
			// sit directly under FabricDestroyer's object.
			sfxGroup = FabricDestroyer.instance.transform.Find("SFX Group").GetComponent<GroupComponent>();
			musicGroup = FabricDestroyer.instance.transform.Find("Music Group").GetComponent<GroupComponent>();
			Transform levelSoundsTransform = Helpers.FindDescendant(levelSoundsName, FabricDestroyer.instance.transform);
			if(levelSoundsTransform)
				levelSoundsGroup = levelSoundsTransform.GetComponent<GroupComponent>();
		}
		// The mute flag is static, so a muted state carries over into the next scene's manager;
		// the saved mutes are restored as well.
		if( InfiniteDataManager.IsSFXMuted() )
			soundMuted = true;
		if( soundMuted )
			MuteSFX();
		if(musicGroup && InfiniteDataManager.IsMusicMuted())
			musicGroup.Mute = true;
		// Level sounds are unmuted on every wake, undoing any earlier MuteLevelSounds on the same
		// group.
		if(levelSoundsGroup)
			levelSoundsGroup.Mute = false;
		// A lock set by ClearParentedSounds is lifted 0.2 seconds after the next manager wakes;
		// Unlock is scheduled only here.
		if(locked) Invoke("Unlock", 0.2f);
	}
	
	void Unlock()
	{
		locked = false;
		if(lockSounds == null) return;
		for(int i=0; i<lockSounds.Count; i++)
		{
			// Unity's overloaded null check treats destroyed objects as false, so their queued
			// sounds are dropped.
			if(lockSounds[i].GameObject)
				PlayParentedSound(lockSounds[i].String, lockSounds[i].GameObject);
		}
		lockSounds.Clear();

	}
	
	public static void ClearParentedSounds()
	{
		for(int i = 0; i < soundManager.parentedSounds.Count; i++)
		{
			GameObjectAndString gs = soundManager.parentedSounds[i];
			// Posts StopAll once per recorded entry, so an event played several times is posted
			// several times.
			EventManager.Instance.PostEvent(gs.String, EventAction.StopAll, null);
		}
		soundManager.parentedSounds.Clear();
		locked = true;
	}
	
	public static void MuteLevelSounds()
	{
		if(soundManager.levelSoundsGroup)
			soundManager.levelSoundsGroup.Mute = true;
	}
	
	void MuteSFX()
	{
		if (!sfxGroup)
			return;
		
		sfxGroup.Mute = true;
	}
	
	void UnmuteSFX()
	{
		if (!sfxGroup)
			return;
		
		sfxGroup.Mute = false;
	}
	
	public static void MuteSoundEffects()
	{
		soundMuted = true;
		soundManager.MuteSFX();
	}
	
	public static void UnmuteSoundEffects()
	{
		soundMuted = false;
		soundManager.UnmuteSFX();
	}
	
	public static void PlaySound(string eventName)
	{
		// Empty names are ignored; a null name would throw on Length.
		if(eventName.Length < 1)
			return;
		
		EventManager.Instance.PostEvent(eventName);
	}
	
	public static void PlayParentedSound(string eventName, GameObject parent)
	{
		// Queueing happens before any other check, so empty names and the replay event are queued
		// too and are filtered when Unlock replays them.
		if(locked)
		{
			if(lockSounds == null)
				lockSounds = new List<GameObjectAndString>();
			lockSounds.Add(new GameObjectAndString(parent, eventName));
			return;
		}
		
		if(eventName.Length < 1) return;
		// This event is posted without a parent and never recorded, so ClearParentedSounds does
		// not stop it.
		if(eventName == "Menu/Pause/Replay") {
			PlaySound(eventName);
			return;
		}
		
		// Only events that Fabric reports as found are recorded for later stopping.
		bool found = EventManager.Instance.PostEvent(eventName, parent);
		if(found)
			soundManager.parentedSounds.Add(new GameObjectAndString(parent, eventName));
	}
	
	public static void ToggleSounds()
	{
		// Decides from the static flag rather than sfxGroup.Mute, so toggling still flips the flag
		// when no SFX group was found.
		if (soundMuted)
		{		
			UnmuteSoundEffects();
		}
		else
		{			
			MuteSoundEffects();
		}
	}
	
	public static void ToggleMusic()
	{
		soundManager.ToggleInstanceMusic();
	}
	
	void ToggleInstanceMusic()
	{
		// Flips only the group; neither a static flag nor the saved settings change, so a later
		// Awake reapplies the music mute only from InfiniteDataManager.
		musicGroup.Mute = !musicGroup.Mute;
	}
	
	public static void ChangeSoundPitch(string eventName, float pitch)
	{
		EventManager.Instance.PostEvent(eventName, EventAction.SetPitch, pitch);
	}
	
	public static void ChangeSoundPitch(string eventName, float pitch, GameObject parent)
	{
		EventManager.Instance.PostEvent(eventName, EventAction.SetPitch, pitch, parent);
	}
	
	public static void ChangeSoundVolume(string eventName, float volume, GameObject parent)
	{
		EventManager.Instance.PostEvent(eventName, EventAction.SetVolume, volume, parent);
	}
	
	public static void SetParameter()
	{
	}
}

/// <summary>
/// Read-only pair of a sound's parent object and event name, used for both the queued list and the
/// playing list.
/// </summary>
public class GameObjectAndString
{
	GameObject _gameObject;
	string _string;
	
	public GameObjectAndString(GameObject gameObject, string stringValue)
	{
			_gameObject = gameObject;
			_string = stringValue;
	}
	
	public GameObject GameObject {get{return _gameObject;}}
		public string String {get{return _string;}}
}
