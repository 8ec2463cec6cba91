/*
 * Releases spiritCount pooled spirits in an even ring from a random starting angle, each direction
 * jittered by up to spiritDispersion degrees.
 */
using UnityEngine;

public class SpiritCreator : Pooler 
{
	public float spiritDispersion;
	public int spiritCount = 10;
	
	public void CreateSpirits()
	{
		Vector3 dir = Vector3.up;

		float rotation = Random.Range(0f, 360f);
		
		dir = Quaternion.AngleAxis(rotation, Vector3.forward) * dir; 
		
		// E.g. 10 spirits are 36 degrees apart.
		float angle = 360f / spiritCount;
		
		for(int i = 0; i < spiritCount; i++)
		{
			CreateSpirit(dir);
			dir = Quaternion.AngleAxis(angle, Vector3.forward) * dir;
		}
	}
	
	private void CreateSpirit(Vector3 direction)
	{
		if(spiritDispersion != 0)
		{
			float angle = Random.Range(-spiritDispersion, spiritDispersion);

			direction = Quaternion.AngleAxis(angle, Vector3.forward) * direction;
		}
		
		Spirit spirit = SpawnFromPool().GetComponent<Spirit>();
		// Placed 5 units toward negative z from the creator.
		spirit.transform.position = transform.position - Vector3.forward * 5;
		spirit.GiveDirection(direction);
	}
		
}
