/*
 * A prompt opens when requiredTouches fingers are down or alternativeKey is pressed, which stops
 * time and turns off the InputManager on this object. One button loads the map scene by name and
 * the other closes the prompt and restores input, and both reset timeScale to 1.
 */
using UnityEngine;

public class MapScreenAccessor : MonoBehaviour
{
    public int requiredTouches = 5;
    public string mapLevelName;
    public KeyCode alternativeKey;

    InputManager inputManager;
    Rect confirmButtonArea, cancelButtonArea;
    bool showButtons;

    void Start()
    {
        inputManager = GetComponent<InputManager>();

        // Each button is 40% of screen width by 80% of height, inset by 10% of the height: at
        // 1000x500 the confirm button is at (50, 50) and the cancel button at (550, 50), both 400
        // by 400.
        float buttonWidth = Screen.width * .4f;
        float buttonHeight = Screen.height * .8f;
        float padding = Screen.height * .1f;
    
        confirmButtonArea = new Rect(padding, padding, buttonWidth, buttonHeight);
        cancelButtonArea = new Rect(Screen.width * .5f + padding, padding, buttonWidth, buttonHeight);
    }

    void Update()
    {
        if (showButtons)
            return;

        if (Input.touchCount >= requiredTouches || Input.GetKeyDown(alternativeKey))
        {
            showButtons = true;
            Time.timeScale = 0;
            inputManager.InputOff();
        }
    }

    void OnGUI()
    {
        if (!showButtons)
            return;

        if(GUI.Button(confirmButtonArea, "Go to Map"))
        {
            Time.timeScale = 1;
            Application.LoadLevel(mapLevelName);
        }

        if (GUI.Button(cancelButtonArea, "Return to Game"))
        {
            showButtons = false;
            Time.timeScale = 1;
			inputManager.InputOn();
        }
    }
}
