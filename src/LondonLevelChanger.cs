/*
 * Goes to the next scene on Escape or, with multiTouchLevelSkip, on four or more touches, and to
 * the previous scene on Menu or alternativePreviousKey, wrapping at both ends and loading
 * asynchronously. An optional overlay sprite is pinned in front of the main camera, fades out at
 * scene start and is then hidden. Once a change starts, ending blocks further input and the
 * overlay fades back in while the load runs.
 */
using UnityEngine;
using System.Collections;

public class LondonLevelChanger : MonoBehaviour
{
    public bool multiTouchLevelSkip;

	public KeyCode alternativePreviousKey;

    public SpriteRenderer fadeOverlay;
    bool ending;
    public float fadeSpeed = 1;

    void Awake()
    {
        if (!fadeOverlay)
            return;
        // One unit along the camera's forward axis puts the overlay just in front of it, and
        // parenting keeps it there as the camera moves.
        fadeOverlay.transform.position = Camera.main.transform.position + Camera.main.transform.forward;
        fadeOverlay.transform.parent = Camera.main.transform;
    }

    void FixedUpdate()
    {
        if (ending && fadeOverlay)
        {
            HandleEnding();
            return;
        }

        if (fadeOverlay)
        {
            if (fadeOverlay.color.a <= 0)
                return;
            FadeOverlay();
        }
    }

    void FadeOverlay()
    {
        fadeOverlay.color = new Color(fadeOverlay.color.r, fadeOverlay.color.g, fadeOverlay.color.b,
            fadeOverlay.color.a - fadeSpeed * Time.fixedDeltaTime);
        if (fadeOverlay.color.a <= 0)
            fadeOverlay.gameObject.SetActive(false);
    }

    void HandleEnding()
    {
        fadeOverlay.gameObject.SetActive(true);
        fadeOverlay.color = new Color(fadeOverlay.color.r, fadeOverlay.color.g, fadeOverlay.color.b, 
            fadeOverlay.color.a + fadeSpeed * Time.fixedDeltaTime);
    }

	IEnumerator LoadLevel(int level)
	{
		AsyncOperation ao = Application.LoadLevelAsync(level);
		// Yielding the operation keeps the coroutine running until the load finishes.
		yield return ao;
	}

    void Update ()
	{
        if (ending)
            return;

	    bool tapped = multiTouchLevelSkip && Input.touchCount >= 4;

        if (tapped ||  Input.GetKeyDown(KeyCode.Escape))
        {
            NextLevel();
        }
		else if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(alternativePreviousKey))
		{
            PreviousLevel();
		}
	}

	private void PreviousLevel()
	{
		int index = Application.loadedLevel - 1;
		if (index < 0)
			index = Application.levelCount - 1;
		
		StartCoroutine(LoadLevel(index));
        ending = true;
	}

	private void NextLevel()
	{
		int index = Application.loadedLevel + 1;
		if (index >= Application.levelCount)
			index = 0;
		
		StartCoroutine(LoadLevel(index));
        ending = true;
	}
}
