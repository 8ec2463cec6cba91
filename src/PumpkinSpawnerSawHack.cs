/*
 * Keeps the sibling FlyingEnemySpawner enabled only while this object is more than 3 units to the
 * right of the Saw Chaser, so being 2.5 units ahead disables it; the debug lines draw the gap and
 * the threshold.
 */
using UnityEngine;

public class PumpkinSpawnerSawHack : MonoBehaviour
{
	private SawChaser sawChaser;
	private FlyingEnemySpawner flyingEnemySpawner;
	private static float disableDistance = 3;
	
	private void Start ()
	{
		sawChaser = GameObject.FindGameObjectWithTag ("Saw Chaser").GetComponent<SawChaser> ();
		flyingEnemySpawner = GetComponent<FlyingEnemySpawner> ();	
	}

	private void Update ()
	{	
		float distance = transform.position.x - sawChaser.transform.position.x;
		flyingEnemySpawner.enabled = distance > disableDistance;
		Debug.DrawLine (transform.position, transform.position + Vector3.right * distance);
		Debug.DrawLine (transform.position + Vector3.up, transform.position - Vector3.right * disableDistance + Vector3.up, Color.red);
	}
}
