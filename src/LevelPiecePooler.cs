using UnityEngine;

/// <summary>
/// Pools one level piece prefab for the level generator.
/// </summary>
public class LevelPiecePooler : Pooler
{
	/// <summary>
	/// Pulls a piece and moves it to position before waking it, so it never appears at the
	/// pooler's own position.
	/// </summary>
	public LevelPiece SpawnPiece(Vector3 position)
	{
		Poolable piece = pool.PullObject();
		piece.transform.position = position;
		piece.WakeUp();
		return piece.GetComponent<LevelPiece>();
	}
}
