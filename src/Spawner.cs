/*
 * Spawns pooled enemies while the player is within activationDistance or inside a child control
 * area, keeping at most maxSpawns in spawns. Each FixedUpdate drops dead or pull-ready enemies,
 * then either advances the spawn timer or, with the player away, returns distant enemies to the
 * pool. The timer is null between cycles: HandleSpawning creates one, ticks it, and nulls it when
 * it fires and spawns. ResetForCheckpoint only acts after Start has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Spawner : Pooler, ResettableForCheckpoint
{
	public int maxSpawns = 1;
	public float spawnTime = 5;
	public float ninjaTooCloseDistance = 2;
	public string spawnSound;
	public float startDelay;
	public bool spawnAtStart = true;
	public bool oneShot;
    public bool rotateSpawn;

    /// <summary>
    /// Static, so LockSpawning halts FixedUpdate in every spawner at once, including the dead-spawn
    /// cleanup.
    /// </summary>
    protected static bool spawningLocked = false;
	public static void LockSpawning() 
	{ 
		spawningLocked = true;
	}
	
	public static void UnlockSpawning() 
	{ 
		spawningLocked = false;
	}
	
	public float activationDistance = 30f;
	public Color controlAreaGizmos = Color.red;
	
	protected Transform ninja;
	protected List<Enemy> spawns;
	protected List<Enemy> obsoleteSpawns; 
	protected bool NinjaCloseEnoughForSpawning
    {
        get { return ninja && Vector3.Distance(transform.position, ninja.position) <= activationDistance; }
    }
	
	public bool activated = true;
	private Timer spawnTimer;
	protected SpawnerControlArea[] controlAreas;
	private bool activatedAtStart;
	private bool initialized;
	
	public bool NoSpawns
	{
		get { return spawns == null || spawns.Count < 1; }
	}	
	
	protected bool SpawnsFull 
	{
		get { return spawns.Count >= maxSpawns; }
	}
	
	public bool detatchControlAreas;
	public bool printStatus;
	
	public List<Enemy> Spawns
	{
		get { return spawns; }
	}	
	
	public Transform spawnerAreaParent;
	
	public virtual void Start()
	{
		spawns = new List<Enemy>();
		obsoleteSpawns = new List<Enemy>();
		
		// While startDelay is above zero, FixedUpdate skips spawning. ZeroStartDelay clears it and,
		// with the player close, readies the timer so the next step that may spawn spawns at once.
		if(startDelay > 0) 
		{
		    Invoke("ZeroStartDelay", startDelay);
		}
		
		ninja = GameObject.FindGameObjectWithTag("Player").transform;	
		
		controlAreas = GetComponentsInChildren<SpawnerControlArea>();
		
		// Unparenting keeps the areas' world positions but stops them following the spawner; a
		// spawnerAreaParent set below overrides this.
		if(detatchControlAreas)
		{
			for(int i = 0; i < controlAreas.Length; i++)
			{
				controlAreas[i].transform.parent = null;
			}
		}

		if (spawnerAreaParent) 
		{
			for(int i = 0; i < controlAreas.Length; i++)
			{
				controlAreas[i].transform.parent = spawnerAreaParent;
			}
		}

		// Timer(0) is ready, so the first HandleSpawning tick spawns; otherwise the first cycle
		// waits a full spawnTime.
		if(startDelay <= 0 && spawnAtStart) 
		    spawnTimer = new Timer(0);
		
		
		activatedAtStart = activated;
		initialized = true;
	}
	
	private void ZeroStartDelay()
	{
		startDelay = 0;
		if(spawnAtStart && NinjaCloseEnoughForSpawning)
		{
			spawnTimer = new Timer(0);
		}
	}
	
	public virtual void FixedUpdate()
	{
		if(spawningLocked) return;

        CheckSpawnReset();
		
        if(startDelay > 0 || !activated) return;

        if(NinjaReallyInControlArea || NinjaCloseEnoughForSpawning)
            HandleSpawning();
        else
            HandleIdle();
	}
	
	protected virtual void HandleIdle()
	{
		if(NoSpawns || !ninja) return; 
		
		if(printStatus) print ("idling with spawn");
		
		HandleSpawns(delegate(Enemy spawn) 
		{		
			// Only spawns at least activationDistance from the player are pooled; closer ones stay
			// tracked.
			if(Vector3.Distance(spawn.transform.position, ninja.position) >= activationDistance)
			{
				obsoleteSpawns.Add(spawn);
			}
		});
		
		
		
		if(obsoleteSpawns.Count < 1) return;
		
		for(int i = 0; i < obsoleteSpawns.Count; i++)
		{
			// Done after the pass because PutSpawnToSleep removes from spawns, which would skip
			// entries inside the index loop of HandleSpawns.
			PutSpawnToSleep(obsoleteSpawns[i]);
		}
		
		obsoleteSpawns.Clear();
	}
	
	public void ClearSpawns()
	{
		if(obsoleteSpawns == null) 
			return;
		
		HandleSpawns(delegate(Enemy spawn) 
		{
			obsoleteSpawns.Add(spawn);
		});
		
		for(int i = 0; i < obsoleteSpawns.Count; i++)
		{
			PutSpawnToSleep(obsoleteSpawns[i]);
		}
		
		obsoleteSpawns.Clear();
	}
	
	protected delegate void HandleSpawn(Enemy spawn);
	
	protected void HandleSpawns(HandleSpawn handleSpawn)
	{
		if(spawns == null) return;
		
		for(int i = 0; i < spawns.Count; i++)
		{
			handleSpawn(spawns[i]);
		}
	}
	
	protected void PutSpawnToSleep(Enemy spawn)
	{
		spawn.ResetForPool();
		spawns.Remove(spawn);
		// A ready timer makes the replacement spawn on the first tick the player is back in range.
		spawnTimer = new Timer(0);
	}
	
	protected virtual bool NinjaInArea
	{
		get 
		{ 			
			// Within ninjaTooCloseDistance of the spawner nothing spawns, even inside a control
			// area; with no areas, range alone decides.
			if(Vector3.Distance(ninja.position, transform.position) <= ninjaTooCloseDistance) return false;
			
			if(controlAreas.Length < 1) return true;
			
			return NinjaReallyInControlArea;
		}
	}
	
	protected bool NinjaReallyInControlArea
	{
		get
		{
			foreach( SpawnerControlArea controlArea in controlAreas)
			{
				if (controlArea.Occupied) return true;
			}
			
			return false;
		}
	}
	
	protected virtual void HandleSpawning()
	{		
		if(SpawnsFull) return;
		
		if(!NinjaInArea) return;
		
		if(spawnTimer != null)
		{
			HandleSpawnTimer();
		}
		else
		{
			// Not ready, so the next spawn waits spawnTime, e.g. 5 s at 0.02 s steps is about 250
			// ticks, counted only while spawning conditions hold.
			spawnTimer = new Timer(spawnTime, false);
		}
	}
	
	private void CheckSpawnReset()
	{
		if(NoSpawns) return;		

		HandleSpawns(delegate(Enemy spawn)
		{
			// Such enemies are only dropped from the list, not reset, which frees a slot under
			// maxSpawns.
			if(spawn.Dead || spawn.ReadyForPull)
			{
				obsoleteSpawns.Add(spawn);
			}
		});
		
		if(obsoleteSpawns.Count < 1) return;
		
		for(int i = 0; i < obsoleteSpawns.Count; i++)
		{
			spawns.Remove(obsoleteSpawns[i]);
		}
		
		obsoleteSpawns.Clear();
	}
	
	private void HandleSpawnTimer()
	{	
		if(spawnTimer.FixedTick())
		{
			spawnTimer = null;
			InitiateSpawning();
		}
	}
	
	public virtual void InitiateSpawning()
	{
		Spawn();
	}
	
	public virtual Enemy Spawn()
	{
		SoundManager.PlayParentedSound(spawnSound, gameObject);
		
		Enemy spawn = SpawnFromPool().GetComponent<Enemy>();
        if (rotateSpawn)
            spawn.transform.rotation = transform.rotation;
        spawns.Add(spawn);
		
		// A disabled component gets no FixedUpdate, so a one-shot spawner stops after one spawn;
		// direct Spawn calls still work.
		if(oneShot) enabled = false;
		
		return spawn;
	}
	
	public virtual void OnDrawGizmos() 
	{
		if(!poolPrefab) return;

		BoxCollider2D collider = poolPrefab.GetComponent<BoxCollider2D>();
		
		if(!collider) return;

		Gizmos.color = Color.magenta;
		Gizmos.matrix = transform.localToWorldMatrix;
		// Drawn in the spawner's local space: the prefab's BoxCollider2D at half its offset, plus
		// the too-close radius below.
		Gizmos.DrawWireCube(Vector3.zero + new Vector3(collider.offset.x,collider.offset.y) * 0.5f, collider.size);
		
		if(ninjaTooCloseDistance <= 0) return;
		
		Gizmos.DrawWireSphere(Vector3.zero, ninjaTooCloseDistance);
	}
	
	[Signal]
	private void Activate()
	{
		// FixedUpdate skips all spawning while activated is false.
		activated = true;
	}
	
	[Signal]
	private void Deactivate()
	{
		activated = false;
	}
	
	public virtual void ResetForCheckpoint()
	{
		if(!initialized) return;
					
		ClearSpawns();
		// With spawnAtStart the timer is ready and spawns on the first eligible tick; otherwise it
		// waits spawnTime.
		spawnTimer = new Timer(spawnTime, spawnAtStart);
		
		if(oneShot) enabled = true;
		
		// Only a spawner that started deactivated is forced back off; one that started active
		// keeps its current state.
		if(!activatedAtStart)
		{
			activated = false;
		}
	}
}
