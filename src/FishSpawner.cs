/*
 * Spawns fish facing this transform's rotation and pushes them along their right direction with a
 * randomized impulse, with a splash when splashOnSpawn is set. FishWasteReaction splashes at the
 * given point and, after delayForConnectedSpawn, calls Spawn on each connected spawner directly.
 * When dontSpawnWithTimer is set, timed spawning is skipped, so fish appear only through such
 * direct calls. The Activate and Deactivate signals switch the activated flag.
 */
using UnityEngine;

public class FishSpawner : Spawner 
{
	public FishSpawner[] connectedSpawners;
	public float delayForConnectedSpawn;
	public float distanceForActivation = 30f;
	public bool dontSpawnWithTimer;
	public float jumpForce;
	public float forceRandomization;
	public ParticleSystem splashParticles;
	public int minParticles;
	public int maxParticles;
	public string splashSound;
	public bool splashOnSpawn = true;
	
	public override void Start()
	{
		activationDistance = distanceForActivation;
		base.Start();
	}

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		Fish fish = enemy.GetComponent<Fish>();
		fish.transform.rotation = transform.rotation;
		// Adds uniform jitter within plus or minus forceRandomization: for example, a jumpForce of
		// 10 with a randomization of 2 gives a force between 8 and 12.
		float force = jumpForce + Random.Range(-forceRandomization, forceRandomization);
		Helpers.AddImpulseForce(fish.GetComponent<Rigidbody2D>(), force * fish.transform.right);
		fish.fishSpawner = this;
		if(splashOnSpawn)
			Splash(fish.transform.position);
		return enemy;
	}
	
	protected override void HandleSpawning ()
	{
		if(dontSpawnWithTimer) return;
		base.HandleSpawning ();
	}

	public override void OnDrawGizmos ()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(transform.position + transform.up + transform.right, transform.position + transform.right * 2f);
		Gizmos.DrawLine(transform.position - transform.up + transform.right, transform.position + transform.right * 2f);
		base.OnDrawGizmos();
	}
	
	public void Splash(Vector3 position)
	{
		// No sound or particles when the point is off screen beyond a margin of 3.
		if(!Helpers.PositionInScreen(position, 3f))
			return;
		SoundManager.PlayParentedSound(splashSound, splashParticles.gameObject);
		splashParticles.transform.position = position;
		// The integer Random.Range excludes its maximum, so a min of 5 and a max of 10 emit 5 to 9
		// particles.
		splashParticles.Emit(Random.Range(minParticles, maxParticles));
	}
	
	public void FishWasteReaction(Vector3 position)
	{
		// An empty array still schedules ConnectedSpawn, which then does nothing.
		if(connectedSpawners != null)
			Invoke("ConnectedSpawn", delayForConnectedSpawn);
		
		Splash(position);
	}
	
	void ConnectedSpawn()
	{
		for(int i=0; i<connectedSpawners.Length; i++)
			connectedSpawners[i].Spawn();
	}
	
	[Signal]
	void Activate() { activated = true; }
	
	[Signal]
	void Deactivate() { activated = false; }
}
