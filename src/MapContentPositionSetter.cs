/*
 * Offsets the map content horizontally by the screen's aspect ratio, then positions the continue
 * button. Example: at 1920x1080 the offset is (1.3333334 − 1.7778) × moveScale ≈ −0.444 ×
 * moveScale.
 */
using UnityEngine;

public class MapContentPositionSetter : MonoBehaviour
{
	public float moveScale;
	public AdjustPositionToScreenSize continueButtonAdjuster;
	
	private void Awake()
	{
		RectTransform rt = GetComponent<RectTransform>();
		float newX = (1.3333334f - (float)Screen.width / (float)Screen.height) * moveScale;
		rt.anchoredPosition += Vector2.right * newX;
		
		continueButtonAdjuster.SetPosition();
	}
}
