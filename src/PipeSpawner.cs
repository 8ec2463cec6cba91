/*
 * Spawns enemies out of a pipe through animator triggers. A pending spawnAtStart fires "Spawn At
 * Start" once the ninja is in the area and close enough, and fastSpawn fires the same trigger when
 * spawning is initiated. Spawn turns the enemy toward the side that transform.right points to and
 * pushes it along transform.up with pipeForce. With no control areas, the ninja always counts as
 * being in the area.
 */
using UnityEngine;

public class PipeSpawner : AnimatorSpawner 
{
	public float pipeForce;
	public bool fastSpawn;
	bool spawnedAtStart;

	protected override bool NinjaInArea
	{
		get
		{
			if(controlAreas.Length < 1)
				return true;
			return NinjaReallyInControlArea;
		}
	}
	
	public override void FixedUpdate ()
	{
		base.FixedUpdate();
		if(spawnAtStart && NinjaInArea && NinjaCloseEnoughForSpawning)
		{
			spawnedAtStart = true;
			animator.SetTrigger("Spawn At Start");
			spawnAtStart = false;				
		}			
	}
	
	public override void InitiateSpawning()
	{
		base.InitiateSpawning();
		// base.NinjaInArea calls the Spawner's own check, not the override above.
		if(fastSpawn && base.NinjaInArea)
		{
			animator.SetTrigger("Spawn At Start");
		}
	}

	public override Enemy Spawn ()
	{
		// Returns null when locked, so callers must allow for a missing enemy.
		if(spawningLocked)
		{
			return null;
		}
		Enemy enemy = base.Spawn();
		// An x of exactly 0 counts as going right.
		bool goingRight = transform.right.x >= 0f;
		enemy.transform.rotation = Helpers.LookRotation(Vector3.up, goingRight);
		Helpers.AddImpulseForce(enemy.GetComponent<Rigidbody2D>(), transform.up * pipeForce);
		return enemy;
	}
	
	[Signal]
	void Activate() { activated = true; }
	
	[Signal]
	void Deactivate() { activated = false; }
	
	public void SetSpawnLock(bool value)
	{
		animator.SetBool("Spawn Lock", value);
	}
	
	/// <summary>
	/// Restores spawnAtStart only if the start spawn already fired, so a checkpoint reset replays
	/// it.
	/// </summary>
	public override void ResetForCheckpoint ()
	{
		if(spawnedAtStart)
			spawnAtStart = true;
		base.ResetForCheckpoint ();
	}
}
