/*
 * Holds a level name text, and its share method does nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class TwitterShareButton: MonoBehaviour
{
	public Text levelNameText;

	public void ShareToTwitter ()
	{

	}
}
