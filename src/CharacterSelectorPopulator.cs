/*
 * Holds editor data for filling the character selector: prefabs, per-character offsets, a
 * sound-event string, spacing and scale.
 */
using UnityEngine;

public class CharacterSelectorPopulator: MonoBehaviour
{
    public Transform[] ninjaPrefabs;

    public Transform skinTemplatePrefab;

    public ShrineShop shop;

    public CharacterSelector characterSelector;

    public CharacterDisplayer characterDisplayer;

    public CharacterAndOffset[] characterOffsets;

    public string characterSoundEvents;

    public float xOffset = 25;

    public float characterSelectionScaling = 6.7118726f;
}

/// <summary>
/// One character's name with its offsets for the shop, displayer and selector.
/// </summary>
[System.Serializable]
public class CharacterAndOffset
{
    public string characterName;
    public float shopOffset;
    public float displayerOffset;
    public float selectorOffset;
}
