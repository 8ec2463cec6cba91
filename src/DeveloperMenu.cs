/*
 * Hidden debug panel, opened by touchesToActivate simultaneous touches or the activation key. Its
 * UI callbacks set the highest level from the slider or clear all PlayerPrefs. Closing it reloads
 * the map only if one of those changed saved data.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeveloperMenu : MonoBehaviour
{
    public KeyCode activationKey = KeyCode.M;
    public int touchesToActivate = 5;

    public Canvas canvas;
    public Slider slider;
    public Text text;

    bool dirty;

    void Update()
    {
        // While the panel is open, input is ignored until CloseMenu hides it.
        if (canvas.gameObject.activeSelf)
        {
            return;
        }
        if((Input.touchCount >= touchesToActivate) || Input.GetKeyDown(activationKey))
        {
            canvas.gameObject.SetActive(true);
        }
    }

    public void SetHighestLevel()
    {
        // The slider value is truncated to an int before it is stored.
        DataManager.SetHighestLevel((int)slider.value);
        dirty = true;
    }

    public void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        dirty = true;
	}

    public void RefreshTextValue()
    {
        text.text = "Set highest passed level:\n" + slider.value;
    }

    public void CloseMenu()
    {
        canvas.gameObject.SetActive(false);
        // Without a change, closing only hides the panel and does no reload.
        if (dirty)
        {
            LoadingScreen.instance.ActivateToMap();
        }
    }
}
