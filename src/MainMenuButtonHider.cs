/*
 * Every physics step sets Visible on all listed animators to whether the map scroller's x is at or
 * above threshold; Awake starts them all visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButtonHider : MonoBehaviour
{
    public Animator[] animators;
    public float threshold;
    public RectTransform mapScroller;

    private void Awake()
    {
        ToggleAnimators(true);
    }

    private void FixedUpdate()
    {
        ToggleAnimators(mapScroller.anchoredPosition.x >= threshold);
    }

    private void ToggleAnimators(bool value)
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetBool("Visible", value);
        }
    }
}
