/*
 * Plays the map sequence that unlocks a new level. Activate animates the previous level's stars,
 * places the map at the curve's current point and schedules three timed steps. Scrolling begins
 * after cameraDelay, the new level's path unlock after unlockDelay, and input returns after
 * raycastBlockerLifeTime. FixedUpdate then moves the map along the curve until the motion ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlocker : MonoBehaviour {

	public Image rayCastBlocker;
	public CurveTicker scrollMotion;
	public float cameraDelay;
	public float unlockDelay;
	public float raycastBlockerLifeTime;
	public float dotDelay;
	
	private float startPosition;
	private float distance;
	private RectTransform scroller;
	private LevelButton unlockButton;
	
	private bool unlocking;
	
	/// <summary>
	/// True from Activate until the raycast blocker is removed, not until scrolling ends.
	/// </summary>
	public bool Unlocking {
		get {
			return unlocking;
		}
	}
	
	public void Activate(float startFromPosition, float targetXPosition, RectTransform mapScroller, LevelButton levelButton, LevelButton previousButton) {
		unlocking = true;
		previousButton.AnimateStars();
		scroller = mapScroller;
		
		startPosition = startFromPosition;
		distance = targetXPosition - startPosition;
		// Applied at once, so the map sits at the curve position before the delayed scrolling
		// starts.
		SetScrollerPosition();
		Invoke("ActivateScrolling", cameraDelay);
		unlockButton = levelButton;
		Invoke("UnlockLevel", unlockDelay);
		rayCastBlocker.gameObject.SetActive(true);
		Invoke("UnBlockRaycasts", raycastBlockerLifeTime);
		
		LevelPath.SetPathObjectUnlockDelay(dotDelay);
	}
	
	private void UnBlockRaycasts() {
		unlocking = false;
		rayCastBlocker.gameObject.SetActive(false);
	}

	private void UnlockLevel() {
		unlockButton.UnlockPath();
	}
	
	private void ActivateScrolling() {
		enabled = true;
	}
	
	private void FixedUpdate() {
		scrollMotion.Tick();
		
		// After disabling, this step still writes a position, so the final curve value is applied.
		if (scrollMotion.Off) {
			enabled = false;
		}
		
		float newPosition = startPosition + scrollMotion.Value * distance;
		scroller.anchoredPosition = new Vector2(newPosition, scroller.anchoredPosition.y);
	}
	
	private void SetScrollerPosition() {
		float newPosition = startPosition + scrollMotion.Value * distance;
		scroller.anchoredPosition = new Vector2(newPosition, scroller.anchoredPosition.y);
	}
}
