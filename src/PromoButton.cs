/*
 * Opens the store link held in url, which PromoPopup also reads.
 */
using UnityEngine;

public class PromoButton : MonoBehaviour {
	public static string url = "https://play.google.com/store/apps/details?id=com.fenvalio.shadowbug";

	public void OpenPromotion(){
		Application.OpenURL(url);
	}
}
