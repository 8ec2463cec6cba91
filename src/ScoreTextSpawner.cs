/*
 * Each trigger entry shows a pooled "+level" text one unit above the player and advances the score
 * manager. The text is static, so the last spawner to start sets it, e.g. "+3" at world level 3.
 */
using UnityEngine;

public class ScoreTextSpawner : Pooler
{
    private static string scoreText;

    void Start()
    {
        scoreText = "+" + GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>().WorldLevel;
    }

    public override Poolable SpawnFromPool()
    {
        var retVal = base.SpawnFromPool();

        var appearingText = retVal.GetComponent<AppearingText>();
        appearingText.ChangeText(scoreText);
        appearingText.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position + Vector3.up;

        return retVal;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        SpawnFromPool();
        Camera.main.GetComponent<InfiniteScoreManager>().Progress();
    }
}
