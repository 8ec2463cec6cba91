/*
 * Takes the spawner's first spawn as its enemy when none is set; once that enemy is dead or dying,
 * starts the alpha fader, reactivates the spawner and disables itself.
 */
using UnityEngine;

public class TankInsideShower : MonoBehaviour 
{
	public Enemy enemy;
	public AlphaFader alphaFader;
	public Spawner spawner;
	
	/*** MonoBehaviour Messages ***/
	
	void FixedUpdate () 
	{
		if (!enemy)
		{
			if (!spawner.NoSpawns)
				enemy = spawner.Spawns[0];
			else
				return;
		}
			
		if (enemy.Dead || enemy.Dying)
		{
			enemy = null;
			alphaFader.enabled = true;
			enabled = false;
			spawner.gameObject.SetActive(true);
		}
	}
}
