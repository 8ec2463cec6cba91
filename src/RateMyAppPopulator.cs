/*
 * Once at Start, fills the RateMyApp component's title, question and three button labels with
 * translations of the texts in its own settings, then asks for a review.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class RateMyAppPopulator : MonoBehaviour {

	void Start ()
    {
        RateMyApp app = GetComponent<RateMyApp>();
        app.titleText = TranslationManager.GetTranslation(app.RateSettings.Title);
        app.questionText = TranslationManager.GetTranslation(app.RateSettings.Message);
        app.PopulateButtonList(
            TranslationManager.GetTranslation(app.RateSettings.RateItButtonText),
            TranslationManager.GetTranslation(app.RateSettings.RemindMeLaterButtonText),
            TranslationManager.GetTranslation(app.RateSettings.DontAskButtonText));
        app.AskForReview();
    }
}
