/*
 * Shows the high score for the Level Generator's world, and hides its parent object instead when
 * that score is below one.
 */
using UnityEngine;

public class ContinueScreenHighScoreText : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
    {
        int highscore = InfiniteDataManager.GetHighScore(GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>().worldName);
        if (highscore < 1)
        {
            transform.parent.gameObject.SetActive(false);
            return;
        }

        GetComponent<UnityEngine.UI.Text>().text = highscore.ToString();
	}
}
