/*
 * Shows the main-menu button through the Animator's Visible flag while the map scroller's x is at
 * or below visibilityThreshold. When Activate is called, it scrolls the map back to its starting x
 * along the CurveTicker. During the scroll a raycast blocker is shown and visibility updates
 * pause. When the motion ends, the blocker is hidden and the scroller snaps exactly to its start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour
{
    public float visibilityThreshold;
    public Animator animator;
    public Image rayCastBlocker;
    public RectTransform mapScoller;
    public CurveTicker scrollMotion;
    public ContinueButton continueButton;

    private float distance;
    private float motionStartPosition;
    private float scrollerStartPosition;
    private bool animating;
	
	public LevelUnlocker unlocker;

    private void Awake()
    {
        scrollerStartPosition = mapScoller.anchoredPosition.x;

        HandleVisibility();
    }

    private void FixedUpdate()
    {
        HandleVisibility();

        if (!animating)
            return;

        scrollMotion.Tick();
        if (scrollMotion.Off)
        {
            rayCastBlocker.gameObject.SetActive(false);
            animating = false;
            mapScoller.anchoredPosition = new Vector2(scrollerStartPosition, mapScoller.anchoredPosition.y);
            return;
        }

        // Example: motion start -800 and scroller start 0 give distance 800, so at curve value 0.5
        // the scroller sits at -400.
        float p = motionStartPosition + scrollMotion.Value * distance;
        mapScoller.anchoredPosition = new Vector2(p, mapScoller.anchoredPosition.y);
    }
	
	private void HandleVisibility()
	{
		if(animating || continueButton.enabled)
			return;
		
		if(unlocker.Unlocking)
		{
			animator.SetBool("Visible", false);
			return;
		}
		
		bool makeVisible = mapScoller.anchoredPosition.x <= visibilityThreshold;
		animator.SetBool("Visible", makeVisible);
	}

    public void Activate()
    {
        rayCastBlocker.gameObject.SetActive(true);
        scrollMotion.ResetMotion();

        motionStartPosition = mapScoller.anchoredPosition.x;
        distance = scrollerStartPosition - motionStartPosition;

        animating = true;
        animator.SetBool("Visible", false);
    }
}
