/*
 * Hides its own object at Awake until the tutorial has been passed.
 */
using UnityEngine;

public class TutorialMenuButtonHack : MonoBehaviour
{
    void Awake()
    {
        if(InfiniteDataManager.IsTutorialPassed() == false)
        {
            gameObject.SetActive(false);
        }
    }
}
