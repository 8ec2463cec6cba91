using UnityEngine;
using System.Collections;

public class FacebookLinkOpener : MonoBehaviour {

	public string facebookLink;
	public string browserLink;
	bool locked = false;
	bool leftApp = false;
	float timeWhenPressed;

	/// <summary>
	/// The locked flag blocks repeat presses until HandleOpening finishes.
	/// </summary>
	public void OpenFacebookPage(){
		if(locked)
			return;
		else{
			Debug.Log("Starting Coroutine");
			locked = true;
			timeWhenPressed = Time.realtimeSinceStartup;
			StartCoroutine(HandleOpening());
		}
	}
	/// <summary>
	/// Tries the Facebook link first and waits up to a second for the app to be paused. If it was
	/// not, meaning leftApp is still false, it falls back to browserLink. A running timeScale
	/// unlocks and skips the fallback.
	/// </summary>
	IEnumerator HandleOpening(){
		Debug.Log("Attempting to open Facebook");
		Application.OpenURL(facebookLink);

		Debug.Log("Going into while");
		while(!leftApp){

			if(Time.timeScale != 0){
				locked = false;
				leftApp = false;
				break;
			}
			else{
				if(Time.realtimeSinceStartup - timeWhenPressed >= 1f){
					break;
				}
				yield return 0;
			}
		}
		Debug.Log("Passed while");
		if(locked){
			if(leftApp){
				Debug.Log("Left app was true, unlocking");
				leftApp = false;
				locked = false;
				yield break;
			}
			else{
				Debug.Log("Left app was false, attempting to open Safari");
				Application.OpenURL(browserLink);
				locked = false;
				yield break;
			}
		}
		else{
			yield break;
		}
	}

	/// <summary>
	/// Unity calls this when the app loses focus to the opened link.
	/// </summary>
	void OnApplicationPause(){
		Debug.Log("Application pause called");
		leftApp = true;
	}

}
