using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One world of the main menu's world changer. Its level is the saved level of worldName.
/// </summary>
[System.Serializable]
public class MenuWorld
{
	public string worldName;
	public string sceneName;
	public string ambienceEvent;
	public GameObject background;
	public List<LevelUpElementGroup> levelUpElements;

	// Only set on a world that needs another world's level before it can be unlocked.
	public GameObject requirementInfo;
	public GameObject lockObject;
	public Requirements requirements;

	[System.Serializable]
	public class Requirements
	{
		public string worldName;
		public int requiredLevel;
	}

	public int WorldLevel
	{
		get { return InfiniteDataManager.GetWorldLevel(worldName); }
	}

	public void LevelUp()
	{
		InfiniteDataManager.UpgradeWorld(worldName);
	}
}
