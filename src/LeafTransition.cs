/*
 * Runs an animated swap between two UI objects. Activate disables the event system, stores the
 * object to reveal and triggers the animator; the other public methods perform the swap, set up
 * character animators and restore input. SetHideObject must be called with a non-null object
 * before HideAndShow runs, since HideAndShow deactivates it without a check.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeafTransition : MonoBehaviour {

    Animator animator;
    GameObject hideObject, revealObject;
    public CharacterSelector characterSelector;
    public GameObject eventSystem, iapStore;
    public Image iapButtonImage;

    public MoreSpiritsPopup moreSpiritsPopup;

	void Start () {
        animator = GetComponent<Animator>();
	}

    public void Activate(GameObject objectToReveal)
    {
        // Input stays off through the whole transition until EnableEventSystem is called.
        eventSystem.SetActive(false);
        revealObject = objectToReveal;
        animator.SetTrigger("Activate");
    }

    public void SetHideObject(GameObject objectToHide)
    {
        hideObject = objectToHide;
    }

    public void HideAndShow()
    {
        hideObject.SetActive(false);
        revealObject.SetActive(true);
        moreSpiritsPopup.gameObject.SetActive(false);
        // The IAP button's parent is shown again when leaving the store and hidden when entering
        // it; other swaps leave it alone.
        if (hideObject == iapStore)
            iapButtonImage.transform.parent.gameObject.SetActive(true);
        else if (revealObject == iapStore)
            iapButtonImage.transform.parent.gameObject.SetActive(false);
    }

    public void InitializeCharacterSelectionCharacters()
    {
        characterSelector.InitializeCharacterAnimators();
    }

    public void EnableEventSystem()
    {
        eventSystem.SetActive(true);
    }
}
