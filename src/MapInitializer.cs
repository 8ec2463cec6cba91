/*
 * Sets up the level map on load from saved progress. It locks the buttons past the first unplayed
 * level, shows earned stars on the rest, configures the progression blocker and places the map
 * scroller. After a level that raised the highest passed level, LevelUnlocker animates the scroll
 * from the previous button to the newly opened one. Otherwise the scroller jumps to the played
 * level's button and any pending star or large-spirit animation plays. Each PersistingManager flag
 * that triggers an animation is cleared once used.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapInitializer : MonoBehaviour 
{
	public MapProgressionBlocker progressionBlocker;
	public List<LevelButton> levelButtons;
	public RectTransform mapScroller;
	public float mapScrollerOffset;
	public LevelUnlocker levelUnlocker;
	public bool debugUnlock;
	private float startXPos;
	
	public float StartXPos
	{
		get
		{
			return startXPos;
		}
	}
	
	private void Awake()
	{
		if(debugUnlock)
		{
			PersistingManager.newHighestLevel = true;
		}
		
		// A negative highest-passed value (nothing passed) counts as none; the +1 also activates
		// the next unplayed level.
		int buttonsToActivate = DataManager.GetHighestPassedLevel();
		int realHighestPlayable = buttonsToActivate;
		if(buttonsToActivate < 0)
		{
			buttonsToActivate = 0;
		}
		buttonsToActivate++;

		for(int i = buttonsToActivate; i < levelButtons.Count; i++)
		{
			levelButtons[i].Lock();
		}
		
		for(int i = 0; i < buttonsToActivate; i++)
		{
			if(i >= levelButtons.Count)
				break;
			
			int stars = DataManager.GetLevelStars(levelButtons[i].sceneName);
			levelButtons[i].HideStars(stars);
		}
		
		if(buttonsToActivate > levelButtons.Count)
		{
			buttonsToActivate = levelButtons.Count;
		}
		
		// Example: highest passed 4 gives 5 open buttons, and startXPos comes from
		// levelButtons[4].
		startXPos = GetButtonPositionForMapScroller(levelButtons[buttonsToActivate-1]);
		
		int currentLevelIndex = PersistingManager.CurrentLevel;
		
		// A CurrentLevel below 1 falls back to the count of open buttons.
		if(currentLevelIndex < 1)
		{
			currentLevelIndex = buttonsToActivate;
		}
		
		float previousPosition = mapScroller.anchoredPosition.x + mapScrollerOffset;
		
		bool unlockLevel = false;
		if(PersistingManager.newHighestLevel)
		{
			PersistingManager.newHighestLevel = false;
			if(currentLevelIndex < levelButtons.Count)
			{
				unlockLevel = true;
			}
		}
		
		progressionBlocker.Activate(realHighestPlayable, unlockLevel);
		
		// Without an unlock the index drops by one, selecting the played level's button. With an
		// unlock, levelButtons[CurrentLevel] is the newly opened level and the entry before it is
		// the one just played.
		if(unlockLevel == false)
		{
			currentLevelIndex--;
		}
		
		if(currentLevelIndex >= levelButtons.Count)
		{
			currentLevelIndex = levelButtons.Count-1;
		}
		
		LevelButton currentLevelButton = levelButtons[currentLevelIndex];
		float toPosition = GetButtonPositionForMapScroller(currentLevelButton);
		// Scroller x falls as the map advances, so Min keeps a scroller that is already further
		// along from being pulled back.
		toPosition = Mathf.Min(previousPosition, toPosition);
		if(realHighestPlayable < 36)
		{
			levelButtons[levelButtons.Count-1].gameObject.SetActive(false);
		}
		
		// With no played level and no debug unlock, the scroller stays where it is and no
		// animations run.
		if(PersistingManager.CurrentLevel < 1 && !debugUnlock)
			return;
		
		LevelButton spiritAnimateButton = null;
		
		if(unlockLevel) // New level
		{
			LevelButton prevLevelButton = levelButtons[currentLevelIndex-1];		
			float previousButtonPosition = GetButtonPositionForMapScroller(prevLevelButton);
			currentLevelButton.Lock();
			levelUnlocker.Activate(previousButtonPosition, toPosition, mapScroller, currentLevelButton, prevLevelButton);
			spiritAnimateButton = prevLevelButton;
			
		}
		else // Old level
		{
			mapScroller.anchoredPosition = new Vector2(toPosition, mapScroller.anchoredPosition.y);
			
			if(PersistingManager.newStarScore)
			{
				currentLevelButton.AnimateStars();
				PersistingManager.newStarScore = false;
			}
			spiritAnimateButton = currentLevelButton;
		}
		
		
		if(PersistingManager.newLargeSpirit)
		{
			PersistingManager.newLargeSpirit = false;
			spiritAnimateButton.LargeSpiritAppear();
		}
	}
	
	/// <summary>
	/// Reparents the button next to the map scroller for a moment so its anchoredPosition is
	/// measured in the scroller's parent space. It negates that value, adds the offset, then
	/// restores the original parent.
	/// </summary>
	public float GetButtonPositionForMapScroller(LevelButton levelButton)
	{
		RectTransform levelButtonRect = levelButton.GetComponent<RectTransform>();
		Transform prev_parent = levelButtonRect.transform.parent;
		levelButtonRect.transform.parent = mapScroller.transform.parent;
		float position = -levelButtonRect.anchoredPosition.x + mapScrollerOffset;
		levelButtonRect.transform.parent = prev_parent;
		return position;
	}
}
