using UnityEngine;

/// <summary>
/// A sound cue at a point of a CurveTicker's time, played by PlatformMoverSounds.
/// </summary>
[System.Serializable]
public class CurveTickerSound
{
	public float time;
	public string soundEvent;
}
