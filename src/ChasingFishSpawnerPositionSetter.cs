/*
 * Moves a fish spawner to a random x between two edge markers every physics step and randomizes
 * its jump force, with a wider range as more level pieces are generated. It copies the chasing
 * waste's enabled state onto the spawner and clears the spawner's fish once any of them drops well
 * below it.
 */
using UnityEngine;

public class ChasingFishSpawnerPositionSetter : MonoBehaviour, ResettableForCheckpoint
{
    public Transform leftEdge;
    public Transform rightEdge;
    public FishSpawner fishSpawner;
    bool fishSpawnerHadSpawn = false;
    float startForce;
    public float forceRandomization;
    LevelGenerator levelGenerator;
    public ChasingWaste chasingWaste;

    void Start()
    {
        levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
        // Outside challenge mode, this object stays active only from world level 4 up.
        if (!Camera.main.GetComponent<DeathScreen>().ChallengeModeOn
        && levelGenerator.WorldLevel < 4)
        {
            gameObject.SetActive(false);
        }
        else 
        {
            fishSpawner.gameObject.SetActive(true);
            startForce = fishSpawner.jumpForce;
        }

        // The edges become siblings of this object, so setting its localPosition in
        // RandomizePosition doesn't drag them along and their local x values share its space.
        leftEdge.transform.parent = transform.parent;
        rightEdge.transform.parent = transform.parent;
        RandomizePosition();
    }

    void FixedUpdate()
    {
        RandomizePosition();
        HandleFishResetting();
        HandleFishSpawnerEnabling();
    }

    void HandleFishSpawnerEnabling()
    {
        fishSpawner.enabled = chasingWaste.enabled;
    }

    void HandleFishResetting()
    {
        if (fishSpawner.NoSpawns)
        {
            return;
        }
        for (int i = 0; i < fishSpawner.Spawns.Count; i++) 
        {
            // Any fish more than 5 units below this spawner clears all spawned fish.
            if (fishSpawner.Spawns[i].transform.position.y - transform.position.y < -5)
            {
                fishSpawner.ClearSpawns();
            }
        }
    }

    void RandomizePosition()
    {
        float randomPos = Random.Range(leftEdge.localPosition.x, rightEdge.localPosition.x);
        transform.localPosition = new Vector3(randomPos,
                                                transform.localPosition.y,
                                                transform.localPosition.z);
        // Example: startForce 10, forceRandomization 1 and 5 generated pieces give a jump force
        // between 9 and 21.
        fishSpawner.jumpForce = startForce + Random.Range(-forceRandomization,
                    forceRandomization + levelGenerator.GeneratedPieceCount * 2);
    }

    public void ResetForCheckpoint()
    {
        RandomizePosition();
        fishSpawner.ResetForCheckpoint();
        fishSpawnerHadSpawn = false;
    }
}
