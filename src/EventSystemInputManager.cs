/*
 * Gives static access to the last awakened instance; input is toggled by activating or
 * deactivating its GameObject.
 */
using UnityEngine;

public class EventSystemInputManager : MonoBehaviour
{
	private static EventSystemInputManager instance;

	private void Awake ()
	{
		instance = this;
	}

	public static void ToggleInput (bool value)
	{
		instance.gameObject.SetActive (value);
	}

	public static bool InputOn {
		get { return instance.gameObject.activeSelf; }
	}
}
