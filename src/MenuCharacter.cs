/*
 * A character entry in the menu whose lock state comes from the saved skin level for this
 * GameObject's name.
 */
using UnityEngine;

public class MenuCharacter : MonoBehaviour {

    public GameObject lockObject;
    public RectTransform rectTransform;
    public Animator animator;

    /// <summary>
    /// Any level above 0 hides the lock object; the level is returned either way. IsLocked reads
    /// the lock's active state, so it reflects saved data only after this has run.
    /// </summary>
    public int HandleLocking()
    {
        int skinLevel = InfiniteDataManager.GetSkinLevel(name);
        if(lockObject && skinLevel > 0)
        {
            lockObject.SetActive(false);
        }
        return skinLevel;
    }

    public bool IsLocked { get { return lockObject.activeSelf; } }
}
