/*
 * On Start, sets the named bool on the assigned animator to true; without an animator nothing
 * happens.
 */
using UnityEngine;

public class LevelUpElement : MonoBehaviour {

    public int price;
    public Animator animator;
    public string boolName;

    void Start()
    {
        if (animator)
            animator.SetBool(boolName, true);
    }
}
