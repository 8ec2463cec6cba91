using UnityEngine;

public  class DebugMenu : MonoBehaviour
{

    // Container for the entire menu.
    private Rect screenBox;
    // Container for the buttons.
    private Rect innerBox;

    // Button containers.
    private Rect firstButton;
    private Rect secondButton;
    private Rect thirdButton;
    private Rect fourthButton;

    // Styling paramteres.

    // Margin between screen and inner.
    public float margin = 0.1f;
    // per-button height.
    public float buttonHeight;

	// True if the menu is open.
	private bool menuOn;
    private float buttonPixelHeight;

    // For turning off mouse/keyboard input until the menu is closed.
    private InputManager inputManager;

    
	// Use this for initialization
	void Start ()
	{
        // Calculated margin in pixels.
        float xMargin = Screen.height * margin;

        // Build containers.
        screenBox = new Rect(0, 0, Screen.width, Screen.height);
        // Both margins use Screen.height so the inset is the same pixel size on every side; e.g.
        // height 600 and margin 0.1 give a 60 px inset.
        innerBox = new Rect(xMargin, xMargin, Screen.width - 2 * xMargin, Screen.height - 2 * xMargin);

        // Convert relative height to absolute pixels for the buttons.
        buttonPixelHeight = Screen.height * buttonHeight;

        // Build buttons.
        float yMargin = xMargin; 
        firstButton = new Rect(xMargin, yMargin, innerBox.width, buttonPixelHeight);
        // Each button starts one ButtonOffset below the previous one, so the gap between buttons
        // equals the outer margin.
        yMargin += ButtonOffset;
        secondButton = new Rect(xMargin, yMargin, innerBox.width, buttonPixelHeight);
        yMargin += ButtonOffset;
        thirdButton = new Rect(xMargin, yMargin, innerBox.width, buttonPixelHeight);
        yMargin += ButtonOffset;
        fourthButton = new Rect(xMargin, yMargin, innerBox.width, buttonPixelHeight);

        // Get the input manager from this components game object.
        inputManager = GetComponent<InputManager>();
	}

    // Vertical distance between the tops of consecutive buttons.
    float ButtonOffset
    {
        get
        {
            // Depends on buttonPixelHeight, so it is only meaningful after Start has run.
            return Screen.height * margin + buttonPixelHeight;   
        }
    }


    // Update pause state when pressing the escape or pause key.
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause))
        {
            if (menuOn)
            {
                UnPause();
            }
            else
            {
                //turn off mouse and keyboard
                inputManager.InputOff();

                // Pause simulation
                Time.timeScale = 0;
                menuOn = true;
            }

        }

    }


    void UnPause() {
        menuOn = false;

        // Unpause simulation
        inputManager.InputOn();
        Time.timeScale = 1;
    }

	/// <summary>
	/// Called several times per frame; the early return keeps the buttons from being drawn or
	/// clicked while play runs.
	/// </summary>
	void OnGUI()
	{
		if (!menuOn) return;

        // Draw menu.
        GUI.Box(screenBox, string.Empty);

       if (GUI.Button(firstButton, "Resume Game")) 
       {
           UnPause();
       }
       if (GUI.Button(secondButton, "Restart Level"))
       {
           // timeScale persists across scene loads, so it is reset to 1 here or the reloaded level
           // would start frozen.
           Application.LoadLevel(Application.loadedLevel);
           Time.timeScale = 1;
       }

       if (GUI.Button(thirdButton, "Restart Entire Game"))
       {
           Application.LoadLevel(0);
           Time.timeScale = 1;
       }

       if (GUI.Button(fourthButton, "Enter Level Selection"))
       {
           Application.LoadLevel("Level Selection");
           Time.timeScale = 1;
       }

	}

}
