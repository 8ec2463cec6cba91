/*
 * Stops any chasing waste whose collider enters, finding it on the collider's grandparent and
 * ignoring colliders with fewer than two ancestors.
 */
using UnityEngine;

public class ChasingWasteStopTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) { 
        if( other.transform.parent == null || other.transform.parent.parent == null ) {
            return;
        }
        var waste = other.transform.parent.parent.GetComponent<ChasingWaste>();
        if (waste)
        {
            waste.Stop();
        }
    }
}
