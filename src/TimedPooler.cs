/*
 * Spawns from the pool every spawnTime seconds while the player is within activationDistance, with
 * no cap on count.
 */
using UnityEngine;

public class TimedPooler : Pooler 
{
	public float activationDistance = 30f;
	public float spawnTime = 5;
	public bool spawnAtStart = true;
	
	protected Ninja ninja;
	private Timer spawnTimer;
	
	void Start()
	{
		spawnTimer = new Timer(spawnTime, spawnAtStart);
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}


	protected void FixedUpdate() 
	{
		if(!ninja) return;
		
		// The timer only advances while in range, so time away doesn't count.
		if(Vector3.Distance(transform.position,ninja.transform.position) > activationDistance) 
			return;
		
		if(spawnTimer.FixedTick())
		{
			SpawnFromPool();
		}
	}
}
