/*
 * Sets text to the translation of key once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPartLocalization : MonoBehaviour 
{
	public string key;
	public Text text;

	void Awake()
	{
		text.text = TranslationManager.GetTranslation(key);
	}
}
