/*
 * Closes itself on Awake if a promotion was already followed or ads were removed. Otherwise it
 * stays open only on one of every three creations, and it picks the sprite matching the current
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromoPopup : MonoBehaviour {
	public static bool dieOnAwake = false;
	public static int iterations;
	public Animator animator;

	public Image appstoreImage;
	public LanguageAndSprite[] appstoreImages;
	public LanguageAndSprite[] playStoreImages;

	void Awake() {
		bool shouldThisDie = dieOnAwake || InfiniteDataManager.AreAdsRemoved();
		if(shouldThisDie) {
			Close();
			return;
		}

		// The static counter cycles 1, 2, 3, 1, so only the first, fourth, seventh and later such
		// creations stay open.
		iterations++;
		if(iterations >= 4) iterations = 1;
		if(iterations != 1) {
			Close();
			return;
		}

		string currentLanguage = TranslationManager.Instance.language;
		foreach(var lang in playStoreImages)
			if(lang.language == currentLanguage) {
				appstoreImage.sprite = lang.sprite;
				break;
			}
	}

	public void Promote() {
		// Setting the static flag makes every later popup close on Awake for as long as the field
		// holds.
		dieOnAwake = true;
		Application.OpenURL(PromoButton.url);
		Close();
	}

	public void CloseWithButton() {
		animator.SetTrigger("Close");
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
