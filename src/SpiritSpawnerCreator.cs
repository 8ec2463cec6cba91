/*
 * Holds spirit prefabs and a distance for collectable spirits, set in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpiritSpawnerCreator : MonoBehaviour 
{
	public float collectableSpiritDistance;

	public List<Transform> spiritPrefabs;
}
