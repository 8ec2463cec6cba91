/*
 * Opens the Unity Social overlay from a UI button press.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitySocialButton : MonoBehaviour 
{
	public void OpenSocial()
	{
		UnitySocialManager.OpenSocial ();
	}
}
