using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the endless level as a chain of pooled pieces, each starting where the previous one ends.
/// It keeps piecesAhead pieces in front of the piece the ninja is in and parks pieces left more
/// than piecesBehind pieces behind.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
	public string worldName;
	// Outside challenge mode this is replaced on Start by the saved level of worldName.
	public int worldLevel = 1;

	public List<LevelPiecePooler> levelPiecePoolers;

	public int piecesAhead = 2;
	public int piecesBehind = 1;

	protected List<LevelPiece> pieces = new List<LevelPiece>();
	protected Transform ninja;
	int generatedPieceCount;

	public int WorldLevel
	{
		get { return worldLevel; }
	}

	/// <summary>
	/// Pieces placed since the run began, recycled ones included.
	/// </summary>
	public int GeneratedPieceCount
	{
		get { return generatedPieceCount; }
	}

	/// <summary>
	/// The piece after the one the ninja is in; one is placed if none is there yet.
	/// </summary>
	public LevelPiece NextPiece
	{
		get
		{
			int nextIndex = CurrentPieceIndex() + 1;
			if (nextIndex >= pieces.Count)
			{
				PlaceNextPiece();
			}
			return nextIndex < pieces.Count ? pieces[nextIndex] : null;
		}
	}

	protected virtual void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
		{
			ninja = player.transform;
		}

		DeathScreen deathScreen = Camera.main.GetComponent<DeathScreen>();
		if (!deathScreen || !deathScreen.ChallengeModeOn)
		{
			worldLevel = InfiniteDataManager.GetWorldLevel(worldName);
			RemoveInaccessiblePoolers();
		}

		for (int i = 0; i <= piecesAhead; i++)
		{
			PlaceNextPiece();
		}
	}

	/// <summary>
	/// Drops the poolers whose piece needs a higher world level than the saved one.
	/// </summary>
	void RemoveInaccessiblePoolers()
	{
		if (levelPiecePoolers == null)
		{
			return;
		}

		levelPiecePoolers.RemoveAll(delegate(LevelPiecePooler pooler)
		{
			return worldLevel < pooler.poolPrefab.GetComponent<LevelPiece>().requiredLevel;
		});
	}

	void FixedUpdate()
	{
		if (!ninja || pieces.Count < 1)
		{
			return;
		}

		int currentIndex = CurrentPieceIndex();

		while (pieces.Count - 1 - currentIndex < piecesAhead)
		{
			PlaceNextPiece();
		}

		while (currentIndex > piecesBehind)
		{
			pieces[0].ResetForPool();
			pieces.RemoveAt(0);
			currentIndex--;
		}
	}

	/// <summary>
	/// A uniform random pick among the accessible poolers; subclasses build their own order.
	/// </summary>
	protected virtual LevelPiecePooler GetNextLevelPiecePooler()
	{
		return levelPiecePoolers[Random.Range(0, levelPiecePoolers.Count)];
	}

	/// <summary>
	/// Places the next piece at the end of the last one (the first at the generator), on the
	/// generator's z, counts it and activates its elements.
	/// </summary>
	protected void PlaceNextPiece()
	{
		Vector3 position = pieces.Count > 0 ? pieces[pieces.Count - 1].EndPosition : transform.position;
		position.z = transform.position.z;

		LevelPiece piece = GetNextLevelPiecePooler().SpawnPiece(position);
		pieces.Add(piece);
		generatedPieceCount++;
		piece.ActivateElements();
	}

	/// <summary>
	/// The ninja is in the piece whose line from start to end passes nearest to it.
	/// </summary>
	int CurrentPieceIndex()
	{
		if (!ninja)
		{
			return 0;
		}

		int currentIndex = 0;
		float leastDistance = float.PositiveInfinity;
		for (int i = 0; i < pieces.Count; i++)
		{
			float distance = DistanceToLine(ninja.position, pieces[i].transform.position, pieces[i].EndPosition);
			if (distance < leastDistance)
			{
				leastDistance = distance;
				currentIndex = i;
			}
		}
		return currentIndex;
	}

	static float DistanceToLine(Vector2 point, Vector2 start, Vector2 end)
	{
		Vector2 line = end - start;
		float lengthSquared = line.sqrMagnitude;
		float t = lengthSquared > 0 ? Mathf.Clamp01(Vector2.Dot(point - start, line) / lengthSquared) : 0;
		return Vector2.Distance(point, start + line * t);
	}

	/// <summary>
	/// Sends every enemy spawned in the placed pieces back to its pool.
	/// </summary>
	public void ClearLevelPieceSpawners()
	{
		for (int i = 0; i < pieces.Count; i++)
		{
			pieces[i].ClearSpawners();
		}
	}
}
