/*
 * Sets one sorting order on every renderer in the list, so they all draw at the same depth.
 */
using UnityEngine;

public class SortingOrderEvent : MonoBehaviour {
    public Renderer[] targetRenderers;

    public void ChangeSortingOrder (int order)
    {
        for(int i = 0; i < targetRenderers.Length; ++i)
        {
            targetRenderers[i].sortingOrder = order;
        }
    }
}
