/*
 * Public methods that activate or deactivate whichever GameObject is passed in.
 */
using UnityEngine;

public class UIConcepting : MonoBehaviour
{
    public void EnableObject(GameObject target)
    {
        target.SetActive(true);
    }

    public void DisableObject(GameObject target)
    {
        target.SetActive(false);
    }
}
