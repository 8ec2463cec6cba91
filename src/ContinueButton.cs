/*
 * Scrolls the map back to its start X. Activate records the current X and the gap to cover, then
 * FixedUpdate eases across that gap along a curve while a raycast blocker swallows input. When the
 * motion ends it snaps to the exact target and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour {

	public Image rayCastBlocker;
	public RectTransform mapScoller;
	public CurveTicker scrollMotion;
	public MapInitializer mapInitializer;
	
	private float distance;
	private float startPosition;

	/// <summary>
	/// Starts disabled so FixedUpdate runs only after Activate.
	/// </summary>
	private void Awake() {
		enabled = false;
	}
	
	private void FixedUpdate() {
		scrollMotion.Tick();
		
		if (scrollMotion.Off) {
			rayCastBlocker.gameObject.SetActive(false);
			
			enabled = false;
			mapScoller.anchoredPosition = new Vector2(mapInitializer.StartXPos, mapScoller.anchoredPosition.y);

			return;
		}
		
		// Value scales the gap: start -800, distance 800 and Value 0.5 give -400.
		float newPosition = startPosition + scrollMotion.Value * distance;
		mapScoller.anchoredPosition = new Vector2(newPosition, mapScoller.anchoredPosition.y);
	}
	
	public void Activate() {
		rayCastBlocker.gameObject.SetActive(true);
		
		scrollMotion.ResetMotion();
		startPosition = mapScoller.anchoredPosition.x;
		distance = mapInitializer.StartXPos - startPosition;
		enabled = true;
	}
}
