/*
 * Lets an animation event switch off the assigned target object.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour 
{
    public GameObject target;

    public void DisableObject()
    {
        target.SetActive(false);
    }
}
