/*
 * Turns mouse or touch input into map actions. Nothing happens until the first press, and input is
 * ignored while the scroll animation plays. With the sequence screen open, holding highlights
 * level starters under the pointer and releasing starts one; a press fires exit, leaderboard or
 * info buttons. Otherwise a drag moves the map, a release flings it, and a press and release on
 * the same MapButton activates it. Every hit comes from a main-camera raycast of 50 units against
 * rayCastLayers.
 */
using UnityEngine;

public class MapInputManager : MonoBehaviour {

	public LayerMask rayCastLayers;
	public MapBase mapBase;
	public SequenceScreen sequenceScreen;
	public Animator scrollAnimator;
	public string scrollAnimationName;
	
	private SequenceLevelStarter levelStarter;
	private MapButton targetButton;
	private float previousX;
	private bool touchDown;
	
	private void Update() {
		// Once the first press is seen, touchDown stays true, so this gate passes from then on.
		if (!touchDown) {
			bool waiting = HandleWaitForTouchDown();
			if (!waiting)
				return;
		}
		// The check uses layer 0 of the animator, matched by state name.
		if (AnimationPlaying())
			return;
		
		if (sequenceScreen.gameObject.activeSelf) {
			HandleSequenceScreenInput();
		} else {
			HandleMapInput();
		}
	}
	
	private bool HandleWaitForTouchDown() {
		if (Input.GetMouseButtonDown(0))
			touchDown = true;
		
		return touchDown;
	}
	
	private bool AnimationPlaying() {
		return scrollAnimator.GetCurrentAnimatorStateInfo(0).IsName(scrollAnimationName);
	}
	
	private void HandleSequenceScreenInput() {
		if (Input.GetMouseButtonDown(0)) {
			HandleSequenceScreenMouseDown();
		} else if (Input.GetMouseButton(0)) {
			HandleSequenceScreenMouseHold();
		} else if (Input.GetMouseButtonUp(0)) {
			HandleSequenceScreenMouseUp();
		}
	}
	
	private void HandleSequenceScreenMouseHold() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(ray, out hit, 50, (int)rayCastLayers)) {
			SequenceLevelStarter hitLevelStarter = hit.transform.GetComponent<SequenceLevelStarter>();
			// Hovering a starter keeps it as the current one; moving off all starters fades its
			// highlight and clears it.
			if (hitLevelStarter) {
				hitLevelStarter.HighLight();
				levelStarter = hitLevelStarter;
				return;
			}
		}
			
		if (levelStarter) {
			levelStarter.FadeOutHighLight();
			levelStarter = null;
		}
	}
	
	private void HandleSequenceScreenMouseUp() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(ray, out hit, 50, (int)rayCastLayers)) {
			// Replaces the current starter with whatever is under the release point.
			levelStarter = hit.transform.GetComponent<SequenceLevelStarter>();
			if (levelStarter) {
				levelStarter.Activate();
				return;
			}
		}
			
		levelStarter = null;
	}
	
	private void HandleSequenceScreenMouseDown() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if (!Physics.Raycast(ray, out hit, 50, (int)rayCastLayers)) 
			return;
		
		// Each component is checked on its own, so an object carrying several of them activates
		// each one.
		SequenceScreenExitButton exitButton = hit.transform.GetComponent<SequenceScreenExitButton>();
		if (exitButton)
			exitButton.Activate();
		
		
		LeaderboardActivator leaderboardActivator = hit.transform.GetComponent<LeaderboardActivator>();
		if (leaderboardActivator)
			leaderboardActivator.Activate();
		
		ExitSandboxInfo exitInfo = hit.transform.GetComponent<ExitSandboxInfo>();
		if (exitInfo)
			exitInfo.Activate();
	}
	
	private void HandleMapInput() {	
		// Release is handled first; on the release frame GetMouseButton is false, so the method
		// returns right after MouseUp.
		if (Input.GetMouseButtonUp(0)) {
			MouseUp();
		}
		
		if (!Input.GetMouseButton(0))
			return;
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if (!Physics.Raycast(ray, out hit, 50, (int)rayCastLayers)) 
			return;
		
		MapButton button = hit.transform.GetComponent<MapButton>();
		// Dragging onto a different object drops the pending button, so releasing back on the
		// first one does not activate it.
		if (targetButton != button) 
			targetButton = null;
		
		// The press frame only records the target and the start x; movement begins on the next
		// frame.
		if (Input.GetMouseButtonDown(0)) {
			HandleButtonDown(hit);
			return;
		}
		
		// Uses the world x of the hit point, so the map tracks the pointer: hit x 3.2 after 3.0
		// moves the map 0.2 times moveFactor.
		float distance = hit.point.x - previousX;
		
		mapBase.Move(distance);
		
		previousX = hit.point.x;
	}
	
	private void MouseUp() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if (!Physics.Raycast(ray, out hit, 50, (int)rayCastLayers)) 
			return;
		
		MapButton button = hit.transform.GetComponent<MapButton>();
		// Activation needs the press and the release on the same button, with no other object hit
		// between them.
		if (targetButton && targetButton == button) {
			targetButton.Activate();
			button = null;
			return;
		}
		
		button = null;
		
		// The last frame's x change becomes the fling speed, scaled by speedFactor.
		float distance = hit.point.x - previousX;
		mapBase.UseVelocity(distance);
	}
	
	private void HandleButtonDown(RaycastHit hit) {
		targetButton = hit.transform.GetComponent<MapButton>();
		previousX = hit.point.x;
	}
}
