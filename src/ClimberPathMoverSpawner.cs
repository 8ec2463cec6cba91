/*
 * Puts each pooled ClimberPathMover on path and sets its firstGoal to the position of the path's
 * last point, so pathObjects must not be empty.
 */
using UnityEngine;

public class ClimberPathMoverSpawner : TimedPooler 
{
	public ClimberPath path;
	public bool invertY;
	public bool invertX;


	public override Poolable SpawnFromPool ()
	{
		Poolable p = base.SpawnFromPool();
		ClimberPathMover cpm = p.GetComponent<ClimberPathMover>();
		cpm.Embark(path);
		cpm.firstGoal = path.pathObjects[path.pathObjects.Count - 1].position;
		return p;
	}
}
