/*
 * Shows one randomly chosen background on start and keeps its index, so the track at the same
 * index in musics can play either at start, when the static flag is set, or later through
 * PlayMusic.
 */
using UnityEngine;

public class BackgroundRandomizer : MonoBehaviour
{
	public GameObject[] backgrounds;
	public string[] musics;
	public string ambienceEvent;
	private int index;
	private bool musicPlayedOnStart;
	private static bool playMusicOnStart = false;

	void Start ()
	{
		for (int i = 0; i < backgrounds.Length; i++) {
			backgrounds [i].SetActive (false);
		}
		index = Random.Range (0, backgrounds.Length);
		backgrounds [index].SetActive (true);

		if (playMusicOnStart) {
			musicPlayedOnStart = true;
			SoundManager.PlaySound (musics [index]);
		}
	}

	public void PlayMusic ()
	{
		// Skips when the track already started at start, so it is not restarted.
		if (musicPlayedOnStart)
			return;
		SoundManager.PlaySound ("Fubu/Stop Music");
		SoundManager.PlaySound (musics [index]);
	}

	public static void ActivatePlayMusicOnStart ()
	{
		playMusicOnStart = true;
	}


}
