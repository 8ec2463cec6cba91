/*
 * Handles Escape in the main menu while input is enabled. From the main menu it quits; from the
 * first active submenu it plays the leaf transition back to the main menu and hides that submenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuAndroidBackButton : MonoBehaviour
{
	public LeafTransition leafTransition;
	public GameObject mainMenu;
	public GameObject characterSelection;
	public GameObject shrineShop; 
	public GameObject iAPShop; 
	public GameObject settings;
	private List<GameObject> subMenus;

	void Start ()
	{
		subMenus = new List<GameObject> ();
		subMenus.Add (characterSelection);
		subMenus.Add (shrineShop);
		subMenus.Add (iAPShop);
		subMenus.Add (settings);
	}

	void Update ()
	{
		if (!EventSystemInputManager.InputOn || !Input.GetKeyDown (KeyCode.Escape))
			return;

		if (mainMenu.activeSelf) {
			Application.Quit ();
			return;
		}

		for (int i = 0; i < subMenus.Count; i++) {
			if (subMenus [i].activeSelf) {
				leafTransition.Activate (mainMenu);
				leafTransition.SetHideObject (subMenus [i]);
				break;			
			}
		}

	}
}
