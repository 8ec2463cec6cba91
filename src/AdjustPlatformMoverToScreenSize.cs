/*
 * Once, on Awake, scales the sibling PlatformMover's motion range by the screen's width-to-height
 * ratio.
 */
using UnityEngine;

public class AdjustPlatformMoverToScreenSize : MonoBehaviour {
	
	void Awake () {
		
		PlatformMover platformMover = GetComponent<PlatformMover>();
		
		platformMover.motion.moveScale *= (float)Screen.width / (float)Screen.height;
	}
}
