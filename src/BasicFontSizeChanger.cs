/*
 * Sets the attached Text's font size whenever TranslationManager's language equals language; it
 * checks once in Start and, if disableAtStart is false, every frame after.
 */
using UnityEngine;
using UnityEngine.UI;

public class BasicFontSizeChanger : MonoBehaviour 
{
	public string language;

    public int fontSize;

    private string previousLanguage;

	public bool disableAtStart = true;

	void Start()
	{
		ChangeFontSize();

		if (disableAtStart) 
		{
			enabled = false;
		}
	}

	void Update()
	{
		ChangeFontSize();
	}

	private void ChangeFontSize()
    {
		if(TranslationManager.Instance.language == language)
        {
            GetComponent<Text>().fontSize = fontSize;
        }
    }
}
