using UnityEngine;

/// <summary>
/// A pooled section of the endless level. Its position is where it begins and end marks where the
/// next piece begins.
/// </summary>
public class LevelPiece : Poolable
{
	public int requiredLevel;
	public Transform end;
	public Transform ninjaSpawnPoint;

	/// <summary>
	/// Where a continuing ninja reappears; the piece's start when no spawn point is set.
	/// </summary>
	public Vector3 NinjaSpawnPosition
	{
		get { return ninjaSpawnPoint ? ninjaSpawnPoint.position : transform.position; }
	}

	public Vector3 EndPosition
	{
		get { return end ? end.position : transform.position; }
	}

	/// <summary>
	/// Lets every active LevelElement of the piece set itself up for this placement.
	/// </summary>
	public void ActivateElements()
	{
		LevelElement[] elements = GetComponentsInChildren<LevelElement>();
		for (int i = 0; i < elements.Length; i++)
		{
			elements[i].Activate();
		}
	}

	/// <summary>
	/// Sends the enemies of the piece's spawners back to their pools.
	/// </summary>
	public void ClearSpawners()
	{
		Spawner[] spawners = GetComponentsInChildren<Spawner>(true);
		for (int i = 0; i < spawners.Length; i++)
		{
			spawners[i].ClearSpawns();
		}
	}

	/// <summary>
	/// Before the piece is parked, its spawners, gates, levers and one-shot poolers are reset as on
	/// a checkpoint, so the piece is whole when it is pulled again.
	/// </summary>
	public override void ResetForPool()
	{
		ClearSpawners();

		ResettableForCheckpoint[] resettables = GetComponentsInChildren<ResettableForCheckpoint>();
		for (int i = 0; i < resettables.Length; i++)
		{
			resettables[i].ResetForCheckpoint();
		}

		base.ResetForPool();
	}
}
