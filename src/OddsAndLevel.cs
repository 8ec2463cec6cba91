using UnityEngine;

/// <summary>
/// Spawn settings read by OddsSpawner from its prefab: the chance to spawn and the world level the
/// prefab needs. An empty worldForRequiredLevel means the level generator's own world.
/// </summary>
public class OddsAndLevel : MonoBehaviour
{
	public string worldForRequiredLevel;
	public int requiredLevel;

	[Range(0, 1)]
	public float odds = 1f;
}
