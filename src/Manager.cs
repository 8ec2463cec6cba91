/*
 * Per-scene game controller that registers itself statically in Awake. It also runs the restart
 * flow: DeathRestart schedules FastRestart, FastRestart fades the overlay to black and enables
 * Update, and Update waits for full black before calling RestartLevel. RestartLevel either reloads
 * the scene or respawns at the current checkpoint and resets the relevant pooled objects.
 */
using UnityEngine;

public class Manager : MonoBehaviour 
{
	private static Manager gameManager;

	private InputManager inputManager;
	private CameraFollow cameraFollow;
	private bool fastRestartOn;
	private bool gameStarted;
	private bool restartedFromMenu;
	
	private static float delayForRestartOnDeath = 2f;

	public static bool GameStarted {
		get {return gameManager.gameStarted;}
	}

	void Awake() {
		gameManager = this;

		inputManager = Camera.main.GetComponent<InputManager>();
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
		// Starts disabled so that Update runs only while a fast restart is waiting for the
		// overlay.
		enabled = false;

		// PersistingManager "singleton" lives long, reference it here
		PersistingManager.GetInstance();
	}

	public void StartGame() {
		gameStarted = true;
		Time.timeScale = 1f;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>().ChangeAnimationsToNormalUpdate();
	}

	void Update() {
		if(!fastRestartOn)
			return;
		
		if(BlackOverlay.IsBlack) {
			RestartLevel();
			// Disabling here stops the restart from repeating while the overlay stays black.
			enabled = false;
		}
	}

	public void RestartLevelFromMenu() {
		FastRestart(true);
	}

	public void FastRestart() {
		FastRestart(false);
	}

	public void FastRestart(bool restartFromMenu) {
		inputManager.NinjaDeadOff();
		restartedFromMenu = restartFromMenu;
		// Cancels a pending death-triggered call, so a manual restart does not also fire a second
		// one later.
		CancelInvoke("FastRestart");

		BlackOverlay.FadeIn();

		enabled = true;
		fastRestartOn = true;
	}

	public void DeathRestart() {
		Invoke("FastRestart", delayForRestartOnDeath);
	}

	public void HardRestartLevel() {
		LevelSong.LevelRestartedWithDeath ();
		SoundManager.ClearParentedSounds();
		Application.LoadLevel(Application.loadedLevel);
	}

	private void RestartLevel() {
		// A restart from the menu, or one with no checkpoint set, reloads the whole scene instead
		// of respawning.
		if(restartedFromMenu || !Checkpoint.currentCheckpoint) {
			print ("No checkpoint found.");
			HardRestartLevel();
			return;
		}

		BlackOverlay.FadeOut();

		Checkpoint.currentCheckpoint.Respawn();
		inputManager.ResetInput();
		cameraFollow.Reset(true);

		// The pool's children are containers, and their children are the pooled objects. Inactive
		// objects are skipped, and only those flagged resetForCheckPoint are reset.
		foreach(Transform pool in Pool.GetPool().transform) {

			foreach(Transform poolable in pool) {
				if(poolable.gameObject.activeSelf) {
					Poolable poolableComp = poolable.GetComponent<Poolable>();
					if(poolableComp.resetForCheckPoint) {
						poolableComp.ResetForPool();
					}
				}
			}
		}
	}

	public static Manager GameManager {
		get {return gameManager;}
	}
}
