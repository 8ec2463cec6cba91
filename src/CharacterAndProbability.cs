/*
 * Serializable entry pairing a character name with a draw weight and group.
 */
using UnityEngine;
using System;

[Serializable]
public class CharacterAndProbability
{
    public string characterName;
    public float weight;
    public ShrineShop.ShrineShopCharacterGroup group;
}
