/*
 * Spawns slime hands at a pipe and sets each one up as already retreated into the pipe, with its
 * own speed and an optional hitbox delay. It can also kill every hand it has spawned.
 */
using UnityEngine;

public class SlimeHandPipeSpawner : Spawner
{
	public float activeDistance = 50;
	public float speed = 3;
	public float hitBoxDelay = -1;
	
	public override void Start()
	{
		base.Start();
		
		// Overwrites the base activation distance, so it must come after base.Start.
		activationDistance = activeDistance;
	}
	
	protected override bool NinjaInArea
	{
		get
		{
			if (NoSpawns)
				return false;
			
			return base.NinjaInArea;
		}
	}
	
	public override Enemy Spawn()
	{
		Enemy spawn = base.Spawn();
		SlimeHand hand = spawn.GetComponent<SlimeHand>();
		hand.LateWakeUp();
		hand.speed = speed;
		hand.retreatedToPipe = true;
		hand.FistAndUnfist();
		// With the default of -1, or any value that is not positive, the hand keeps its own hitbox
		// delay.
		if (hitBoxDelay > 0)
			hand.ChangeHitBoxDelay(hitBoxDelay);
		return spawn;
	}
	
	public void ActivatePipeDeathForSpawn()
	{
		// The list stays null until the spawner has started, so there is nothing to kill.
		if (spawns == null)
			return;
			
		for (int i = 0; i < spawns.Count; i++)
		{
			SlimeHand hand = spawns[i].GetComponent<SlimeHand>();
			hand.ActivatePipeDeath();
		}
	}
}
