/*
 * Component exposing a public Spawn method whose body is empty.
 */
using UnityEngine;

public class BlankSpawnEvent : MonoBehaviour {

	public void Spawn()
	{

	}
}
