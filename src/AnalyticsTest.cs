/*
 * On start, sends one Unity Analytics custom event named gameOver with fixed potion, coin and
 * weapon values.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsTest : MonoBehaviour
{
	void Start ()
	{
		string name = "gameOver";
		Dictionary<string,object> parameters = new Dictionary<string, object> ();
		parameters.Add ("potions", 1);
		parameters.Add ("coins", 1);
		parameters.Add ("activeWeapon", "11"); 

		Analytics.CustomEvent (name, parameters);

	}

}
