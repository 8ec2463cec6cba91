/*
 * A debug panel that rewrites saved data: it marks all characters as received, sets the money
 * amount from a slider or wipes every PlayerPref, then reloads the active scene so the change
 * takes effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteDevelopmentMenu : MonoBehaviour {

    public Text moneyText;
    public Slider slider;

    public CharacterSelector characterSelector;

    public void UnlockAllCharacters()
    {
        for (int i = 0; i < characterSelector.characters.Count; i++ )
        {
            InfiniteDataManager.SkinReceived(characterSelector.characters[i].name);
        }
        Restart();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetMoney()
    {
        // The slider's float value is truncated to an int before it is stored.
        InfiniteDataManager.SetMoneyAmount((int)slider.value);
        Restart();
    }

    public void RefreshTextValue()
    {
        moneyText.text = slider.value.ToString();
    }

    public void ClearData()
    {
        // DeleteAll removes every key, not only this game's money and skins; Save writes the
        // deletion to disk before the reload.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Restart();
    }

    void Restart()
    {
        // Loads directly by build index, bypassing the loading screen used elsewhere.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
