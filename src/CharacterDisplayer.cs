/*
 * Shows the character GameObject whose name equals the skin name and hides all others; Start uses
 * the saved selected skin.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterDisplayer : MonoBehaviour 
{
    public List <GameObject> characters;

	void Start ()
    {
        string skinName = InfiniteDataManager.GetSelectedSkin();
        SelectCharacter(skinName);
	}

    /// <summary>
    /// With no name match every character ends up hidden.
    /// </summary>
    public void SelectCharacter(string skinName)
    {
        for (int i = 0; i < characters.Count; i++)
        {
            GameObject currentCharacter = characters[i];

            if (characters[i].name == skinName)
            {
                currentCharacter.SetActive(true);
            }
            else
            {
                currentCharacter.SetActive(false);
            }
        }
    }
}
