/*
 * Rolls once whether to spawn a pooled object. Start may deactivate the whole spawner when the
 * prefab's OddsAndLevel needs a higher world level than reached, outside challenge mode. Update
 * then rolls, spawns on success and disables itself until ResetForCheckpoint re-enables it.
 */
using UnityEngine;

public class OddsSpawner : Pooler, ResettableForCheckpoint {
    public bool overrideOdds;

	[Range(0,1)]
	public float odds;
	private OddsAndLevel oddsAndLevel;

	void Start(){
		oddsAndLevel = poolPrefab.GetComponent<OddsAndLevel>();
		// Without odds on the prefab there is no required level either, and Update uses odds.
		if(!oddsAndLevel) return;
		int currentWorldLevel = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>().WorldLevel;

		// A named world makes the check use that world's stored level instead of the generator's.
		if(oddsAndLevel.worldForRequiredLevel != null && oddsAndLevel.worldForRequiredLevel != string.Empty)
			currentWorldLevel = InfiniteDataManager.GetWorldLevel(oddsAndLevel.worldForRequiredLevel);

		if(!Camera.main.GetComponent<DeathScreen>().ChallengeModeOn && oddsAndLevel.requiredLevel > currentWorldLevel)
			gameObject.SetActive(false);
	}

    public void ResetForCheckpoint() => enabled = true;

    void Update() {
		float random = Random.Range(0f, 1f);
		// The inspector odds win when overridden or when the prefab has no OddsAndLevel; with odds
		// 0.3, a draw of 0.25 spawns.
		float actualOdds = overrideOdds ? odds : oddsAndLevel ? oddsAndLevel.odds : odds;
		if(random <= actualOdds) SpawnFromPool();
		enabled = false;
    }
}
