/*
 * Awake replaces activationDistance with activeDistance; each spawned Climber is then put on path
 * and given the X and Y inversion flags.
 */
using UnityEngine;

public class ClimberSpawner : AnimatorSpawner 
{
	public ClimberPath path;
	public bool invertX;
	public bool invertY;
	public float activeDistance = 200f;

	void Awake()
	{
		activationDistance = activeDistance;
	}

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		Climber climber = enemy.GetComponent<Climber>();
		climber.Embark(path);
		climber.SetInverts(invertX, invertY);
		return enemy;
	}
}
