/*
 * Spawns Flower enemies aimed by neckRotator. Each flower's neck copies that rotation and then
 * turns a further 90 degrees about the back axis, and the flower is placed under parentObject
 * before an optional immediate shot and LateWakeUp. Awake also moves the spawner under
 * parentObject. The Activate and Deactivate signals switch the activated flag.
 */
using UnityEngine;

public class FlowerSpawner : Spawner 
{
	public Transform neckRotator;
	public Transform parentObject;
	public bool shootOnSpawn;
	public float shootInterval = -1f;
	public float shootDistance = -1f;
	public float activeDistance = 30f;
	
	void Awake()
	{
		if(parentObject)
			transform.parent = parentObject;
		
		activationDistance = activeDistance; // make sure that off-screen pipes don't spawn off-screen enemies
	}

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		Flower flower = enemy.GetComponent<Flower>();
		
		flower.neck.rotation = neckRotator.rotation;
		flower.neck.Rotate(Vector3.back * 90f);
		
		// A negative value such as the default -1 keeps the flower's own setting; 0 counts as a
		// real override.
		if(shootInterval >= 0f)
			flower.shootInterval = shootInterval;
		if(shootDistance >= 0f)
			flower.shootDistance = shootDistance;
		flower.transform.parent = parentObject;
		if(shootOnSpawn)
			flower.TryToShoot();
		flower.LateWakeUp();
		return enemy;
	}
	
	public override void OnDrawGizmos ()
	{
		if(!neckRotator) return;
		
		Gizmos.color = Color.magenta;
		// Two lines meet two units along neckRotator's right, drawing an arrowhead in the
		// direction it faces.
		Gizmos.DrawLine(neckRotator.position + neckRotator.up + neckRotator.right, neckRotator.position + neckRotator.right * 2f);
		Gizmos.DrawLine(neckRotator.position - neckRotator.up + neckRotator.right, neckRotator.position + neckRotator.right * 2f);
		base.OnDrawGizmos();
	}
	
	[Signal]
	void Activate() { activated = true; }
	
	[Signal]
	void Deactivate() { activated = false; }
}
