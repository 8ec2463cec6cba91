/*
 * Spawns slime hands inside a box area, lined up with the ninja's position along the spawner's
 * right axis. It keeps one static count, shared by every instance, of spawners that currently have
 * a spawn alive. Each FixedUpdate updates that count before the base logic runs. Spawn places the
 * hand and snaps it onto the pipe when it is close. It also shows warning particles that end in a
 * splash after warningParticleTime. Signals swap the pipe positions and toggle activation.
 */
using UnityEngine;

public class SlimeHandSpawner : Spawner
{
	public BoxCollider2D spawnArea;
	public float activeDistance = 50;
	
	public ParticleSystem warningParticles;
	public float warningParticleTime = 0;
	
	public Transform pipePosition;
	public Transform alternatePipePosition;
	public float pipeThreshold = 2;
	
	public ParticleSystem splashParticles;
	public int splashEmission = 10;
	
	public float speed = 3;
	
	public float areaMargin = 0.6f;
	
	/// <summary>
	/// Shared across all instances and reset to zero by every instance's Awake; SlimeMonster polls
	/// it to trigger attacks.
	/// </summary>
	static int spawnCount = 0;
	
	public static int SpawnCount
	{
		get
		{
			return spawnCount;
		}
	}
	
	void Awake()
	{
		spawnCount = 0;
	}
	
	public override void Start()
	{
		base.Start();
		
		activationDistance = activeDistance;
	}
	
	protected override bool NinjaInArea
	{
		get
		{
			if (NoSpawns)
			{
				// patch for : if player leaves area before spawn is triggered and then goes back,
				// spawns are done twice, meaning 2 monsters alive, one only can be killed later.
				if (spawnCount > 1)
					return false;
					
				// Only the ninja's offset along the right axis counts: with an area x scale of 10,
				// the ninja must be within 5 units of the center.
				Vector3 ninjaDistance = ninja.position - spawnArea.transform.position;
				ninjaDistance = Vector3.Project(ninjaDistance, transform.right);
				if (ninjaDistance.magnitude > spawnArea.transform.localScale.x * 0.5f)
					return false;
			}
			
			return base.NinjaInArea;
		}
	}
	
	public override void FixedUpdate()
	{
		HandleSpawnCount();
		
		base.FixedUpdate();
	}
	
	public override Enemy Spawn()
	{
		Enemy spawn = base.Spawn();
		
		Vector3 ninjaDistance = ninja.position - spawnArea.transform.position;
		ninjaDistance = Vector3.Project(ninjaDistance, transform.right);
		// The spawn point is the area center shifted along the right axis to sit level with the
		// ninja.
		Vector3 newSpawnPosition = spawnArea.transform.position + ninjaDistance;
		
		// Example: x scale 10 and margin 0.6 give 4.4; a ninja 5 units out exceeds that, so the
		// spawn is pulled back by 0.6 to 4.4. A negative result means the area is narrower than
		// twice the margin, and the spawner's own position is used instead.
		float marginedMagnitude = (spawnArea.transform.localScale.x * 0.5f - areaMargin);
		if (ninjaDistance.magnitude > marginedMagnitude)
		{
			if (marginedMagnitude < 0)
				newSpawnPosition = transform.position;
			else
				newSpawnPosition -= ninjaDistance.normalized * areaMargin;
		}
			
		spawn.transform.position = newSpawnPosition;
		
		// A spawn within pipeThreshold of the pipe is snapped exactly onto it.
		if (pipePosition && Vector3.Distance(spawn.transform.position, pipePosition.position) <= pipeThreshold)
			spawn.transform.position = pipePosition.position;
		
		
		SlimeHand hand = spawn.GetComponent<SlimeHand>();
		hand.LateWakeUp();
		hand.speed = speed;
		hand.spawner = this;
		
		warningParticles.transform.position = spawn.transform.position;
		splashParticles.transform.position = spawn.transform.position;
		
		// Warning particles run at the spawn point until DisableParticles turns them off and emits
		// the splash burst.
		warningParticles.enableEmission = true;
		Invoke("DisableParticles", warningParticleTime);
		
		return spawn;
	}
	
	void HandleSpawnCount()
	{
		// The count changes only on transitions: it goes down when NoSpawns turns true and up when
		// it turns false. hadSpawn stores the previous value of !NoSpawns so each transition
		// counts once.
		if (hadSpawn && NoSpawns)
			spawnCount--;
		else if (!hadSpawn && !NoSpawns)
			spawnCount++;
		
		hadSpawn = !NoSpawns;
	}
	
	void DisableParticles()
	{
		warningParticles.enableEmission = false;
		Splash();		
	}
	
	public void Splash()
	{
		splashParticles.Emit(splashEmission);
	}
	
	[Signal]
	void ChangePipePosition()
	{
		Transform holder = pipePosition;
		pipePosition = alternatePipePosition;
		alternatePipePosition = holder;
	}
	
	bool hadSpawn;
	
	[Signal]
	void Activate()
	{
		activated = true;
	}
	
	[Signal]
	void Deactivate()
	{
		activated = false;
	}
	
	public void ActivatePipeDeathForSpawn()
	{
		// spawns is null if this spawner never started.
		if (spawns == null)
			return;
		for (int i = 0; i < spawns.Count; i++)
		{
			SlimeHand hand = spawns[i].GetComponent<SlimeHand>();
			hand.ActivatePipeDeath();
		}
	}
}
