/*
 * Logs the stored karma value once, when the object starts.
 */
using UnityEngine;

public class PrintKarma : MonoBehaviour
{
    void Start()
    {
        print(DataManager.GetKarma());
    }
}
