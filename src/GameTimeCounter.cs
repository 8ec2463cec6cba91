/*
 * Persistent counter of unscaled play time that is flushed into InfiniteDataManager on pause, on
 * quit or on any GetGameTime call; each flush adds the seconds since the previous flush, resets
 * them and returns the stored total.
 */
using UnityEngine;

public class GameTimeCounter : MonoBehaviour
{
	private float seconds;
	private float previousTotalTime;
	private static GameTimeCounter instance;

	private void Start ()
	{
		DontDestroyOnLoad (gameObject);
		instance = this;
	}

	private void Update ()
	{
		seconds += Time.unscaledDeltaTime;
	}

	private void OnApplicationPause (bool paused)
	{
		if (paused) {
			SaveTime ();
		}
	}

	private void OnApplicationQuit ()
	{
		SaveTime ();
	}

	private int SaveTime ()
	{
		int total = InfiniteDataManager.AddGameTime (seconds);
		seconds = 0;
		return total;
	}

	public static int GetGameTime ()
	{
		if (!instance)
			return 0;
		return instance.SaveTime ();
	}
}
