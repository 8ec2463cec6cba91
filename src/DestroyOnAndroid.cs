using UnityEngine;

/// <summary>
/// Removes its object as soon as it starts.
/// </summary>
public class DestroyOnAndroid : MonoBehaviour
{
	void Start ()
	{
		Destroy (gameObject);	
	}
}
