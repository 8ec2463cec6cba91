/*
 * Forwards a UI press to AchievementGateway's achievements screen.
 */
using UnityEngine;


public class GameCenterButton : MonoBehaviour {

	public void ShowGameCenter() {
		AchievementGateway.ShowAchievementsUI();
	}
}
