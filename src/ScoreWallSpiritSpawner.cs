/*
 * Bursts spirits outward from the player in evenly spaced directions, one more each time a score
 * wall is hit. The static SpawnSpirits goes through the instance set in Start, so an instance must
 * have started first.
 */
using UnityEngine;

public class ScoreWallSpiritSpawner : MonoBehaviour
{
    static int scoreWallCount;
    public Pooler[] spiritPoolers;
    Transform target;
    string spawnSound = "Fubu/IAP Spirits";

    static ScoreWallSpiritSpawner instance = null;

    void Start()
    {
        scoreWallCount = 0;
        instance = this;
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void Spawn()
    {
        Vector3 direction = Vector3.up;
        float angle = Random.Range(0.0f, 360.0f);
        direction = Quaternion.AngleAxis(angle, Vector3.forward) * direction;
        // The count is raised before Spawn runs, so the first wall gives 2 spirits and the third
        // gives 4, 90 degrees apart. The cap is 12, at 30 degrees.
        int spiritCount = scoreWallCount + 1;
        if (spiritCount > 12)
        {
            spiritCount = 12;
        }

        float angularRate = 360.0f / spiritCount;

        for (var i = 0; i < spiritCount; i++)
        {
            // Only the first pooler is used.
            CreateSpirit(direction, spiritPoolers[0]);
            direction = Quaternion.AngleAxis(angularRate, Vector3.forward) * direction;
        }

        SoundManager.PlaySound(spawnSound);
    }

    void CreateSpirit(Vector3 direction, Pooler spiritPooler)
    {
        var spirit = spiritPooler.SpawnFromPool().GetComponent<Spirit>();
        spirit.transform.position = target.position;
        spirit.GiveDirection(direction);
    }

    public static void SpawnSpirits()
    {
        scoreWallCount++;
        instance.Spawn();
    }
}
