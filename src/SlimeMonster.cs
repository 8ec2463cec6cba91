/*
 * Plays the monster's attack animation whenever the shared slime hand spawn count rises. On death
 * it stops that polling, kills the hands of every linked spawner, deactivates those spawners and
 * plays the death music.
 */
using UnityEngine;

public class SlimeMonster : MonoBehaviour
{
	public string deathMusicEvent;
	
	public SlimeHandSpawner[] connectedSpawners;
	public SlimeHandPipeSpawner[] connectedPipeSpawners;
	public Animator animator;
	int previousSpawnCount;
	
	void Update ()
	{
		// Comparing against last frame's count fires one Attack trigger per rise; a drop fires
		// none.
		if (SlimeHandSpawner.SpawnCount > previousSpawnCount)
			animator.SetTrigger("Attack");
		previousSpawnCount = SlimeHandSpawner.SpawnCount;
	}
	
	[Signal]
	void Die()
	{
		// Disabling the component stops Update, so no Attack trigger can follow the death.
		enabled = false;
		animator.SetTrigger("Die");
		
		for (int i = 0; i < connectedSpawners.Length; i++)
		{
			SlimeHandSpawner spawner = connectedSpawners[i];
			spawner.ActivatePipeDeathForSpawn();
			spawner.activated = false;
		}
		
		for (int i = 0; i < connectedPipeSpawners.Length; i++)
		{
			SlimeHandPipeSpawner spawner = connectedPipeSpawners[i];
			spawner.ActivatePipeDeathForSpawn();
			spawner.activated = false;
			// Pipe spawners are also disabled as components, while the hand spawners above are
			// only deactivated.
			spawner.enabled = false;
		}
		
		SoundManager.PlaySound(deathMusicEvent);
	}
}
