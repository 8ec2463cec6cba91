/*
 * Once on Awake, scales a UI element's horizontal anchored position by the screen aspect ratio
 * relative to 1.7777778.
 */
using UnityEngine;

public class CanvasScreenPositionAdjuster : MonoBehaviour
{
    private void Awake()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();

        // Example: at an aspect of 2.0, an x of 100 becomes 100 * 2.0 / 1.7777778 ≈ 112.5, and y
        // is kept.
        float xPos = rectTransform.anchoredPosition.x * ((float)Screen.width / Screen.height) / 1.7777778f;

        rectTransform.anchoredPosition = new Vector2(xPos, rectTransform.anchoredPosition.y);
    }
}
