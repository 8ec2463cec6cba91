using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Carousel that treats the character nearest its center as selected, snaps to it when released,
/// and displays its name and level.
/// </summary>
public class CharacterSelector : TranslatableElement
{
	//Snaps the selector to a character
	public float snapSpeed;

	//Any speed below this will be considered "not moving" and will trigger snapping
	public float speedForSnap;

	public List<MenuCharacter> characters;

	public Text characterNameText;

	public Text levelText;

	public RectTransform scrollArea;

	public ScrollRect scrollRect;

	public CharacterDisplayer characterDisplayer;

	//The character the selector says is in the middle at the moment. It is different from the skin displayed, because the player has to actually press select first.
	private MenuCharacter selectedCharacter;

	/// <summary>
	/// Nullable so the scroll origin is captured only on the first Initialize; later calls measure
	/// from the same origin.
	/// </summary>
	private float? startXPosition;

	public Button playButton;

	public Button shrineButton;

    public string selectSound;

    private Dictionary<MenuCharacter, int> characterLevels;

	public string SelectedCharacterName
	{
		get
		{
			if(selectedCharacter)
				return selectedCharacter.name;
			else
				return characters[0].name;
		}
	}

	void Start () 
	{
		Initialize();
    }

    public void Initialize()
    {
        string skin = InfiniteDataManager.GetSelectedSkin();
        
        //Let this be a failsafe in case the editor fails to do what its supposed to. :)
        if (characterLevels == null)
        {
            characterLevels = new Dictionary<MenuCharacter, int>();
        }
        
        // Falls back to the first character when the saved skin matches no name, so characters
        // must not be empty.
        MenuCharacter initialCharacter = null;
        for (int i = 0; i < characters.Count; i++)
        {
            if (characters[i].name == skin)
            {
                initialCharacter = characters[i];
                selectedCharacter = initialCharacter;
            }

            // HandleLocking also returns the level, cached here for UpdateContent.
            int characterLevel = characters[i].HandleLocking();
            characterLevels[characters[i]] = characterLevel;
        }

        if (startXPosition == null)
        {
            startXPosition = scrollArea.anchoredPosition.x;
        }

        if (!initialCharacter)
            initialCharacter = characters[0];

        float characterLocalX = initialCharacter.rectTransform.anchoredPosition.x;

        // Offsets the scroll area by the character's x so that character sits at the origin; for
        // example, origin 0 and character x 300 gives -300.
        scrollArea.anchoredPosition = new Vector2(startXPosition.Value - characterLocalX, scrollArea.anchoredPosition.y);
    }
	
	public void InitializeCharacterAnimators()
	{
		// deal here with setting up animations for the menu characters
		for (int i = 0; i < characters.Count; i++) 
		{
			// A short burst of random speed desynchronizes the idle animations, then 0.1 s later
			// they reset to normal speed.
			characters [i].animator.speed = Random.Range(0, 2000);
		}
		
		Invoke ("ResetCharacterAnimators", 0.1f);
	}

	private void ResetCharacterAnimators()
	{
		for (int i = 0; i < characters.Count; i++) 
		{
			characters [i].animator.speed = 1;
		}
	}

	void LateUpdate()
	{
		// Set a default, infinite distance
		// Find the character closest to the center of the screen. It is considered the selected one.
		float leastDistance = float.PositiveInfinity;
		MenuCharacter previouslySelectedCharacter = selectedCharacter;

		for(int i = 0; i < characters.Count; i++)
		{
			// All characters are cleared and only the nearest is flagged again afterward, so
			// exactly one is marked selected.
			characters[i].GetComponentInChildren<Animator>().SetBool("Is Selected", false);

			float distance = Vector3.Distance(characters[i].transform .position, transform.position);

			if(distance < leastDistance)
			{
				selectedCharacter = characters[i];
				leastDistance = distance;

				// Runs for each new closest candidate during the scan, not only for the final one.
				UpdateContent();
			}
		}

		selectedCharacter.GetComponentInChildren<Animator>().SetBool("Is Selected", true);

		playButton.gameObject.SetActive(!selectedCharacter.IsLocked);
		shrineButton.gameObject.SetActive(selectedCharacter.IsLocked);

        // The sound plays only on a change, and never on the first frame, when no previous
        // selection exists.
        if (previouslySelectedCharacter && previouslySelectedCharacter != selectedCharacter)
        {
            SoundManager.PlaySound(selectSound);
        }

		if(!IsThereInput())
		{
			HandleSnapping();
		}
	}

	private void HandleSnapping()
	{
		// Snapping waits until the scroll has slowed below speedForSnap, so a fling is not cut
		// short.
		if(scrollRect.velocity.magnitude > speedForSnap)
		{
			return;
		}

		scrollRect.StopMovement();

		float nextXPosition = startXPosition.Value - selectedCharacter.rectTransform.anchoredPosition.x;

		// Frame-rate-scaled lerp toward the selected character; a snapSpeed of 10 at 0.02 s covers
		// 20 percent of the gap each frame.
		float snappedX = Mathf.Lerp(scrollArea.anchoredPosition.x, nextXPosition, snapSpeed * Time.deltaTime);

		scrollArea.anchoredPosition = new Vector2(snappedX, scrollArea.anchoredPosition.y);
	}

	private bool IsThereInput()
    {
        // Holding the left mouse button (a touch on mobile) counts as input and suppresses
        // snapping.
        return Input.GetMouseButton(0);
    }
		
	public void ChangeSkin()
	{
		// Locked characters cannot be chosen as the skin.
		if(selectedCharacter.IsLocked)
			return;

		InfiniteDataManager.SetSelectedSkin(SelectedCharacterName);
		characterDisplayer.SelectCharacter(SelectedCharacterName);
	}

	public override void UpdateContent()
	{
		bool characterIsLocked = selectedCharacter && selectedCharacter.IsLocked;

		if(characterIsLocked)
		{
			characterNameText.text = "???";
		}
		else
        {
            //Using a GameObject's name as an id for it isn't too intuitive, though it's how I originally did it so I left it.
			TranslateUIText(characterNameText, SelectedCharacterName);
        }

		// Called from LateUpdate before Initialize has filled the cache, so the level is skipped
		// until then.
		if(characterLevels == null)
			return;

		string levelCopy = characterIsLocked ? string.Empty : "Level";
		TranslateUIText(levelText, levelCopy);

		// Level text is the translated "Level" followed by the number, for example "Level 3".
		if(!characterIsLocked)
			levelText.text += " " + characterLevels[selectedCharacter];
	}
}
