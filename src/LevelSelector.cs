/*
 * Immediate-mode level menu that fills the screen, with the margin and button height given as
 * fractions of screen height. Buttons for every scene except the last are split into two rows, and
 * each one loads its scene index at normal time scale.
 */
using UnityEngine;


public class LevelSelector : MonoBehaviour
{
	public string[] levelNames;
	public float margin;
	public float buttonHeight;

	private Rect screenBox;
	private Rect innerBox;
	private float buttonPixelHeight;

	private void Start ()
	{
		float pixelMargin = Screen.height * margin;
		buttonPixelHeight = Screen.height * buttonHeight;
		screenBox = new Rect (0, 0, Screen.width, Screen.height);
		innerBox = new Rect (pixelMargin, pixelMargin, Screen.width - 2 * pixelMargin, Screen.height - 2 * pixelMargin);
	}

	void OnGUI ()
	{
		GUI.Box (screenBox, "Level Selection");

		GUILayout.BeginArea (innerBox);
		int levelCount = Application.levelCount;
		GUILayout.BeginHorizontal ();
		// With 7 scenes, the rows hold indices 0 to 2 and 3 to 5, so levelNames needs at least
		// levelCount minus 1 entries.
		for (int i = 0; i < (levelCount - 1) / 2; i++) {
			if (GUILayout.Button (levelNames [i], GUILayout.Height (buttonPixelHeight))) {
				LoadLevel (i); 
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.BeginHorizontal ();
		for (int i = (levelCount - 1) / 2; i < levelCount - 1; i++) {
			if (GUILayout.Button (levelNames [i], GUILayout.Height (buttonPixelHeight))) {
				LoadLevel (i); 
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.EndArea ();
	}

	private void LoadLevel (int level)
	{
		Time.timeScale = 1;
		Application.LoadLevel (level);
	}
}
