/*
 * Handles the start of a touch or click by raycasting at that screen point. A pause button opens
 * the in-game menu and consumes the input. A hit on an enemy starts an attack, but only when no
 * attack is in progress.
 */
using UnityEngine;

public class CoreInputManager : InputManager {
	public GarrizaShell[] garrizaShells;

	protected override bool HandleBegunInput (Vector3 inputHitPoint) {
		// A zero direction tests only the point under the input, on rayCastLayer.
		RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (inputHitPoint), Vector2.zero, 100, rayCastLayer);
		if (!hit)
			return false;
		PauseButton pauseButton = hit.transform.GetComponent<PauseButton> ();
		if (pauseButton != null) {
			pauseButton.ActivateInGameMenu ();
			return true;
		}
		Enemy enemy = hit.transform.GetComponent<Enemy>();
		if (enemy != null && !ninja.AttackInProgress) {
			// If the hit enemy is a shell, the attack goes to whichever living shell in
			// garrizaShells lies nearest the hit point. For example, if the hit shell is 3 units
			// away and a living shell is 1 unit away, the second shell is attacked.
			GarrizaShell originalNearest = enemy.GetComponent<GarrizaShell>();
			if (originalNearest != null) {
				float minDistance = Vector3.Distance (hit.point, originalNearest.transform.position);
				for (int i = 0; i < garrizaShells.Length; i ++) {
					if (garrizaShells[i].Dead)
						continue;
					float distance = Vector3.Distance (hit.point, garrizaShells[i].transform.position);
					if (distance < minDistance) {
						originalNearest = garrizaShells[i];
						minDistance = distance;
					}
				}
				enemy = originalNearest;
			}
			aimSwords.Activate (enemy.AttackTarget);
			ninja.Attack (enemy);
		}
		
		// Enemy taps return false, as misses do; only the pause button returns true.
		return false;
	}
}
