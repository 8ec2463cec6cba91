/*
 * Only holds editor-set prefabs, an interval and a state count, four by default.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackAnimationCreator : MonoBehaviour
{
    public Transform animationGroupPrefab;

    public List <Transform> prefabs;

    public float interval;

    public int states = 4;
}
