/*
 * Survives scene loads and swaps the main camera's culling mask on each key press; a mask matching
 * neither setting switches to defaultMask.
 */
using UnityEngine;

public class UIHider : MonoBehaviour
{
    public LayerMask defaultMask;
    public LayerMask uiHiddenMask;
    public KeyCode activationKey = KeyCode.Space;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(activationKey))
        {
            Camera.main.cullingMask = Camera.main.cullingMask == defaultMask ? uiHiddenMask : defaultMask;
        }
    }
}
