/*
 * Relays level-up animation events to WorldChanger. Once WaitForInput enables it, it waits for a
 * click or Escape to hide its animator and play inputSound.
 */
using UnityEngine;

public class WorldLevelUpAnimationEvents : MonoBehaviour
{
    public WorldChanger worldChanger;
    public string inputSound;

    void Start()
    {
        // Disabled at start so Update checks input only after WaitForInput.
        enabled = false;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
        {
            enabled = false;
            GetComponent<Animator>().SetBool("Visible", false);
            SoundManager.PlaySound(inputSound);
        }
    }


    public void WaitForInput()
    {
        enabled = true;
    }

    public void ContinueUpgradeProcess()
    {
        worldChanger.ContinueUpgradeProcess();
    }

    public void ShowLevelUpElement()
    {
        worldChanger.AnimateUpgradeElement();
    }

    public void EnableMainInput()
    {
        worldChanger.EnableInput();
    }
}
