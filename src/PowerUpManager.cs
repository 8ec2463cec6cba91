/*
 * Persistent singleton that tracks the power-ups the player owns. The first instance loads the
 * owned amounts from DataManager, and any later duplicate destroys itself. On each scene load,
 * every power-up marked activated is spawned and shown, except in meta scenes, which clear all
 * activations. A unit is used up and saved only when the loaded scene index differs from the
 * previous one, so reloading the same scene costs nothing.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour {

	private static PowerUpManager instance;

	public OwnedPowerUp[] ownedPowerUps;
	public string[] metaScenes;
	/// <summary>
	/// True when the just-loaded scene index differs from the previous one, and false on a reload
	/// of the same scene.
	/// </summary>
	private bool firstLevelLoad;
	private int previousLevel = -1;

	public static PowerUpManager Instance {
		get {return instance;}
	}

	/// <summary>
	/// Reports true before any instance exists.
	/// </summary>
	public static bool FirstLevelLoad {
		get {
			if(!instance)
				return true;
			else
				return instance.firstLevelLoad;
		}
	}

	private bool IsMetaScene {
		get {
			for(int i = 0; i < metaScenes.Length; i++) {
				if(Application.loadedLevelName == metaScenes[i])
					return true;
			}
			return false;
		}
	}

	void Awake() {
		if(instance) {
			Destroy(gameObject);
			return;
		}
		else {
			instance = this;
			
			// read amounts from data manager
			for(int i = 0; i < ownedPowerUps.Length; i++) {
				OwnedPowerUp powerUp = ownedPowerUps[i];
				powerUp.amountOwned = DataManager.GetPowerUpAmount(powerUp.powerUpPrefab.name);
			}
		}

		DontDestroyOnLoad(gameObject);

		// firstLevelLoad is still false on this first pass, so spawning here uses up no units.
		ActivatePowerUps();
	}

	public void IncreasePowerUp(Transform powerUpPrefab) {
		OwnedPowerUp powerUp = FindPowerUp(powerUpPrefab);

		powerUp.amountOwned++;

		DataManager.SetPowerUpAmount(powerUp.powerUpPrefab.name, powerUp.amountOwned);
	}

	/// <summary>
	/// Matches by prefab reference and returns null when the prefab is not in the list.
	/// </summary>
	public OwnedPowerUp FindPowerUp(Transform powerUpPrefab) {
		for(int i = 0; i < ownedPowerUps.Length; i++) {
			OwnedPowerUp powerUp = ownedPowerUps[i];
			if(powerUp.powerUpPrefab == powerUpPrefab) {
				return powerUp;
			}
		}
		return null;
	}

	public static bool AnyPowerUpsOwned() {
		for(int i = 0; i < Instance.ownedPowerUps.Length; i++) {
			OwnedPowerUp powerUp = Instance.ownedPowerUps[i];
			if(powerUp.amountOwned > 0)
				return true;
		}

		return false;
	}

	public static bool IsPowerUpOwned(Transform powerUpPrefab) {
		if(instance.FindPowerUp(powerUpPrefab).amountOwned < 1)
			return false;
		else
			return true;
	}

	public static void GrantPowerUp(Transform powerUpPrefab) {
		instance.IncreasePowerUp(powerUpPrefab);
	}

	public static void TogglePowerUp(Transform powerUpPrefab, bool value) {
		OwnedPowerUp powerUp = instance.FindPowerUp(powerUpPrefab);
		powerUp.activated = value;
	}

	public static int PowerUpAmount(Transform powerUpPrefab) {
		OwnedPowerUp powerUp = instance.FindPowerUp(powerUpPrefab);
		return powerUp.amountOwned;
	}

	void OnLevelWasLoaded () {
		// Must be computed before previousLevel is updated: with previous 3, reloading 3 gives
		// false, while loading 4 gives true.
		firstLevelLoad = Application.loadedLevel != previousLevel;
		
		ActivatePowerUps();

		previousLevel = Application.loadedLevel;

		// Deactivate power ups in meta scene
		if(IsMetaScene) {
			DeactivatePowerUps();
		}
	}

	private void DeactivatePowerUps() {
		for(int i = 0; i < ownedPowerUps.Length; i++) {
			OwnedPowerUp powerUp = ownedPowerUps[i];
			powerUp.activated = false;
		}
	}

	void ActivatePowerUps() {
		if(IsMetaScene)
			return;

		// PowerUpSymbols must exist under the main camera if any power-up is activated.
		PowerUpSymbols symbols = Camera.main.GetComponentInChildren<PowerUpSymbols>();

		// activate activated powerups
		for(int i = 0; i < ownedPowerUps.Length; i++) {
			OwnedPowerUp powerUp = ownedPowerUps[i];

			if(!powerUp.activated)
				continue;

			// A first entry with no unit left switches the power up off.
			if(firstLevelLoad && powerUp.amountOwned < 1) {
				powerUp.activated = false;
				continue;
			}

			symbols.EnterPowerUp(powerUp);

			// Create powerup
			Instantiate(powerUp.powerUpPrefab);

			// One unit is used per level entry, not per restart.
			if(firstLevelLoad) {
				// Change amount owned & power up count
				powerUp.amountOwned--;
				// Saves the decremented count: with 2 owned, 1 is stored.
				DataManager.SetPowerUpAmount(powerUp.powerUpPrefab.name, powerUp.amountOwned);
			}
		}
	}
}
