/*
 * Pairs a slime hand that enters this trigger with a second hand from a linked spawner. On entry
 * the hand is marked as occupying the pipe, a start sound plays, and a stop sound and a spawn are
 * scheduled. FixedUpdate then waits for the spawned hand's arm to retreat before sending the
 * occupant back. CheckFastDeath kills both hands at once. The occupant, connectedHand and
 * connected fields are the shared state these methods set and clear.
 */
using UnityEngine;

public class SlimeHandPipeEntrance : MonoBehaviour
{
	public float pipeSoundTime = 1;
	public string pipeSoundStart;
	public string pipeSoundStop;
	
	public Spawner connectedSpawner;
	public float spawnDelay = 2;
	
	SlimeHand occupant;
	SlimeHand connectedHand;
	bool connected;
	
	public bool Occupied
	{
		get
		{
			// Uses Unity object truthiness, so an occupant that has been destroyed also reads as
			// unoccupied.
			return (bool)(occupant);
		}
	}
	
	void TriggerSpawn()
	{
		if (!occupant)
			return;
	
		// The spawn fires spawnDelay seconds after entry; if the occupant died or was deactivated
		// in that time, it is released and nothing spawns.
		if (occupant.Dying || occupant.Dead || !occupant.gameObject.activeSelf)
		{
			occupant = null;
			return;
		}
		connectedHand = connectedSpawner.Spawn().GetComponent<SlimeHand>();
		connected = true;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Only one occupant at a time; other hands entering are ignored until the field is
		// cleared.
		if (occupant)
			return;
		SlimeHand newOccupant = other.GetComponent<SlimeHand>();
		if (!newOccupant)
			return;
		newOccupant.OccupyPipe();
		occupant = newOccupant;
		Invoke("TriggerSpawn", spawnDelay);
		SoundManager.PlayParentedSound(pipeSoundStart, Helpers.HighestParent(transform).gameObject);
		Invoke("StopSound", pipeSoundTime);
	}
	
	void StopSound()
	{
		SoundManager.PlayParentedSound(pipeSoundStop, Helpers.HighestParent(transform).gameObject);
	}
	
	void FixedUpdate()
	{
		HandleSpawnerConnection();
		HandleOccupant();
	
		if (occupant)
			Debug.DrawLine(transform.position, occupant.transform.position, Color.yellow);
	}
	
	void HandleOccupant()
	{
		if (!occupant)
			return;
		// A dead occupant, or one ready for pull, frees the entrance for the next hand.
		if (occupant.Dead || occupant.ReadyForPull)
			occupant = null;
	}
	
	void HandleSpawnerConnection()
	{
		if (!connected)
			return;
		// Waits until the spawned hand's arm has retreated; the argument is true when that hand is
		// dead or its animator object is inactive.
		if (connectedHand.ArmRetreated && occupant)
		{
			occupant.RetreatFromPipe(connectedHand.Dead || !connectedHand.animator.gameObject.activeSelf);
			connectedHand = null;
			connected = false;
		}
	}
	
	public void CheckFastDeath()
	{
		if (!occupant)
			return;
		occupant.ActivatePipeDeath();
		occupant = null;
		
		// connectedHand is still null if death comes before the delayed spawn has run.
		if (connectedHand)
		{
			connectedHand.ActivatePipeDeath();
			connectedHand = null;
		}
		
		connected = false;
	}
}
