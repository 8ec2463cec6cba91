/*
 * Raises the displayed score with a delay after each gain. Each GainScore schedules one increment,
 * worth the world level or 1 in challenge mode, and double gains are queued as a counter that the
 * next increments consume.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteScoreText : MonoBehaviour {

    public Text scoreText;
    public Animator animator;
    public float textAnimationSpeed;
    float startScore;
    float currentScore;
    int targetScore;

    LevelGenerator levelGenerator;
    public float scoreAnimationDelay;

    int doubleScoresLeft = 0;

    DeathScreen deathScreen;

	void Start () {
        levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
        deathScreen = Camera.main.GetComponent<DeathScreen>();
	}

    public void GainScore(bool doubleScore)
    {
        // Each call schedules its own increment, so quick successive gains are applied one by one
        // after the delay.
        Invoke("StartAnimatingScore", scoreAnimationDelay);
        if (doubleScore)
            doubleScoresLeft++;
    }

    void StartAnimatingScore()
    {
        startScore = currentScore;
        // For example, world level 3 with one double pending adds 6, and the next gain adds 3. In
        // challenge mode the base is 1, so a double adds 2.
        int scoreToAdd = levelGenerator.WorldLevel;
        if (deathScreen.ChallengeModeOn)
            scoreToAdd = 1;
        if(doubleScoresLeft > 0)
        {
            scoreToAdd *= 2;
            doubleScoresLeft--;
        }
        targetScore = targetScore + scoreToAdd;
        scoreText.text = targetScore.ToString();
        animator.SetTrigger("Gain Score");
    }
}
