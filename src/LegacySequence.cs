/*
 * Serializable group of levels with a name and one shadow-bug map position.
 */
using UnityEngine;

[System.Serializable]
public class LegacySequence
{
	public string name;
	public Level[] levels;
	public Transform shadowBugPosition;

	public int LevelCount {get{return levels.Length;}}
}
