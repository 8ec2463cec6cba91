/*
 * Serializable inspector record pairing a level's name, number, scene name and sprite.
 */
using UnityEngine;
using System;

[Serializable]
public class Level {
	public string name;
	public SpriteRenderer sprite;
	public int levelNumber;
	public string sceneName;
}
