/*
 * Replaces the control areas with the inspector-set areas after base Start has run.
 */
using UnityEngine;

public class ControlAreaShareSpawner : Spawner 
{
	public SpawnerControlArea[] areas;
	
	public override void Start ()
	{
		base.Start();
		controlAreas = areas;
	}
}
