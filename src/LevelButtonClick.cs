/*
 * Passes pointer down and up on this object to the level button's pressed animation flag, so the
 * button shows as held while touched.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelButtonClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public LevelButton levelButton;
	
	public void OnPointerDown(PointerEventData eventData) {
		levelButton.SetPressed(true);
	}
	
	public void OnPointerUp(PointerEventData eventData) {
		levelButton.SetPressed(false);
	}
}
