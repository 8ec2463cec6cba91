/*
 * Holds a note text, hidden from the default inspector, and a display height from 10 to 1000.
 */
using UnityEngine;

public class Comment : MonoBehaviour
{
    [HideInInspector]
    public string commentText = string.Empty;

    [Range(10, 1000)]
    public float height = 300;
}
