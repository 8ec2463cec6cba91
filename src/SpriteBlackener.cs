/*
 * Holds a list of sprites set in the inspector and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteBlackener : MonoBehaviour
{
    public List<Sprite> sprites;
}
