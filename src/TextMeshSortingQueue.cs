/*
 * Sets the text mesh renderer's sorting order to layer once, at start.
 */
using UnityEngine;

public class TextMeshSortingQueue : MonoBehaviour
{
    public int layer;

    void Start()
    {
        GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = layer;
    }
}
