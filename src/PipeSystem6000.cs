/*
 * Each physics step, enables the two pipe spawners only while their up axis lies near horizontal,
 * and returns the right spawner's first enemy to its pool when it strays too far from the player.
 */
using UnityEngine;

public class PipeSystem6000 : MonoBehaviour {

	private Ninja ninja;

	public PipeSpawner leftSpawner;
	public PipeSpawner rightSpawner;
		
	public float allowSpawnRotationThreshold = 0.1f;	
	public float rightGarrizaMaxDistanceFromNinja = 20f;
	
	/*** MonoBehaviour Messages ***/
	
	void Start ()
	{
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	
	void FixedUpdate () 
	{
		HandleSpawnerAngle(leftSpawner);
		HandleSpawnerAngle(rightSpawner);
		HandleRightGarriza();
	}
	
	
	void HandleSpawnerAngle(PipeSpawner pipeSpawner)
	{
		// Example: up = (0.95, 0.31) gives |1 - 0.95| = 0.05, within the default 0.1, so the
		// spawner is active.
		bool activated = Mathf.Abs(1 - Mathf.Abs(pipeSpawner.transform.up.x)) <= allowSpawnRotationThreshold;
		
		pipeSpawner.activated = activated;
		pipeSpawner.SetSpawnLock(!activated);
	}
	
	
	void HandleRightGarriza()
	{		
		if (rightSpawner.NoSpawns || rightSpawner.Spawns == null || !ninja)
			return;
			
		Enemy garriza = rightSpawner.Spawns[0];
		
		if (Vector3.Distance(ninja.transform.position, garriza.transform.position) > rightGarrizaMaxDistanceFromNinja)
			garriza.ResetForPool();
	}
}
