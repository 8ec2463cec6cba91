/*
 * A popup that shows itself and disables UI input. Input comes back only through InputOn;
 * CloseWithAnimation triggers "Disappear" with input still off, and Close just hides the popup
 * without restoring input.
 */
using UnityEngine;

public class MoreSpiritsPopup : MonoBehaviour
{
    public Animator animator;

    public void Open()
    {
        gameObject.SetActive(true);
        EventSystemInputManager.ToggleInput(false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void InputOn()
    {
        EventSystemInputManager.ToggleInput(true);
    }

    public void CloseWithAnimation()
    {
        EventSystemInputManager.ToggleInput(false);
        animator.SetTrigger("Disappear");
    }
}
