/*
 * Builds the sewer level in batches that alternate between vertical and horizontal runs. Each
 * batch is a start piece, random middle pieces of the same orientation and an end piece. Outside
 * challenge mode it loads the saved world level and drops piece poolers whose prefab needs a
 * higher level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SewerLevelGenerator : LevelGenerator
{
    public LevelPiecePooler verticalStartPiecePooler;
    public LevelPiecePooler verticalEndPiecePooler;
    public LevelPiecePooler horizontalStartPiecePooler;
    public LevelPiecePooler horizontalEndPiecePooler;
    LevelPiecePooler endPiecePooler;

    public List<LevelPiecePooler> verticalPiecePoolers;
    public List<LevelPiecePooler> horizontalPiecePoolers;

    int pieceBatchIndex;
    public int batchLength = 10;

    protected override void Start()
    {
        // Starting at batchLength makes the first request open a batch. That first batch takes the
        // orientation opposite the randomly chosen end pooler.
        pieceBatchIndex = batchLength;
        endPiecePooler = Random.Range(0, 2) == 0 ? verticalEndPiecePooler : horizontalEndPiecePooler;

        if (!Camera.main.GetComponent<DeathScreen>().ChallengeModeOn)
        {
            worldLevel = InfiniteDataManager.GetWorldLevel(worldName);

            RemoveInaccessiblePoolers(verticalPiecePoolers);
            RemoveInaccessiblePoolers(horizontalPiecePoolers);
        }
        base.Start();
    }

    void RemoveInaccessiblePoolers(List<LevelPiecePooler> poolerList)
    {
        // Removal happens in a second pass so the index loop isn't disturbed.
        List<LevelPiecePooler> poolersToRemove = new List<LevelPiecePooler>();
        for (int i = 0; i < poolerList.Count; i++)
        {
            LevelPiece currentPiece = poolerList[i].poolPrefab.GetComponent<LevelPiece>();
            if (worldLevel < currentPiece.requiredLevel)
            {
                poolersToRemove.Add(poolerList[i]);
            }
        }

        for (int i = 0; i < poolersToRemove.Count; i++)
        {
			poolerList.Remove(poolersToRemove[i]);
        }
    }

    protected override LevelPiecePooler GetNextLevelPiecePooler()
    {
        if (pieceBatchIndex == batchLength)
        {
            pieceBatchIndex = 1;
            // The orientation flips from the previous batch's end piece. With batchLength 10, one
            // start piece comes first, then eight middle pieces at index 1 to 8, then the end at
            // index 9.
            bool isVertical = endPiecePooler == horizontalEndPiecePooler;
            var startPiecePooler = isVertical ? verticalStartPiecePooler : horizontalStartPiecePooler;
            endPiecePooler = isVertical ? verticalEndPiecePooler : horizontalEndPiecePooler;
            return startPiecePooler;
        }

        if (pieceBatchIndex == batchLength - 1)
        {
            pieceBatchIndex++;
            return endPiecePooler;
        }

        pieceBatchIndex++;
        List<LevelPiecePooler> list = endPiecePooler == verticalEndPiecePooler ?
                                            verticalPiecePoolers :
                                            horizontalPiecePoolers;
        // Shuffles the list and takes its first pooler as a random pick; an empty list makes
        // list[0] throw.
        Helpers.Shuffle(list);
        return list[0];
    }
}
