using UnityEngine;

/// <summary>
/// Removes its object as soon as it starts on Android.
/// </summary>
public class DestroyOnAndroid : MonoBehaviour
{
	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android)
			Destroy (gameObject);	
	}
}
