/*
 * Passes pointer press and release on this object to the level button as its leaderboard-pressed
 * flag, which is true while the pointer is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapLeaderboardButtonClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public LevelButton levelButton;
	public void OnPointerDown(PointerEventData eventData)
	{
		levelButton.SetLeaderboardPressed(true);
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		levelButton.SetLeaderboardPressed(false);
	}
}
