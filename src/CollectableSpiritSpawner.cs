/*
 * Places one pooled CollectableSpirit at each spawn position once the Player-tagged Ninja comes
 * within 30 units, then disables itself. Each spirit is recorded in a list and told that this
 * object is its spawner. ResetForCheckpoint returns to the pool only the spirits that still name
 * this spawner, clears the list and re-enables the component, so the next approach spawns them
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectableSpiritSpawner : Pooler, ResettableForCheckpoint 
{
	public Transform optionalParent;
	public List<Vector3> spawnPositions; // this is local to the parent transform
	List<CollectableSpirit> spirits;

	Ninja ninja;
	static float distanceForActivation = 30f;
	
	void Start()
	{
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		spirits = new List<CollectableSpirit>();
	}
	
	void FixedUpdate () 
	{
		if(Vector3.Distance(transform.position, ninja.transform.position) > distanceForActivation)
			return;			
		
		for(int i=0; i<spawnPositions.Count; i++)
		{
			Poolable p = SpawnFromPool();
			// Parenting comes before localPosition, so each offset is relative to optionalParent,
			// or to this object's parent when optionalParent is unset.
			p.transform.parent = optionalParent? optionalParent : transform.parent;
			p.transform.localPosition = spawnPositions[i];
			CollectableSpirit spirit = p.GetComponent<CollectableSpirit>();
			spirits.Add(spirit);
			spirit.spawner = this;
		}
		enabled = false; //it's time for this object to lay to rest
	}
	
	void OnDrawGizmos () 
	{
		if(spawnPositions == null || !poolPrefab)
			return;
		CollectableSpirit s = poolPrefab.GetComponent<CollectableSpirit>();
		if(!s) return;
		for(int i=0; i<spawnPositions.Count; i++)
		{
			Transform tr = transform.parent? transform.parent : transform;
			if(optionalParent)
				tr = optionalParent;
			// The gizmo adds the offset to the parent position without rotation or scale, so it
			// lines up with the spawned spirit only under an unrotated, unit-scale parent.
			Gizmos.DrawWireSphere(tr.position + spawnPositions[i], s.distanceForLaunch);
		}
	}

	public void ResetForCheckpoint ()
	{
		if(spirits == null) return;
		for(int i=0; i<spirits.Count; i++)
		{
			if(spirits[i].spawner == this)
				spirits[i].ResetForPool();
		}
		spirits.Clear();
		enabled = true;
	}
	
	public void RemoveSpirit(CollectableSpirit spirit)
	{
	}
}
