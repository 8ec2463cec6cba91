/*
 * Steps through the build's scenes by index with two keys; the previous key wins if both go down
 * in the same frame.
 */
using UnityEngine;

public class ChangeLevelsViaKeyboard : MonoBehaviour
{
    public KeyCode previousLevelKey = KeyCode.A;
    public KeyCode nextLevelKey = KeyCode.D;

    void Update ()
    {
        int index;
        if (Input.GetKeyDown(previousLevelKey))
        {
            index = Application.loadedLevel - 1;
            // Wraps both ways: previous from scene 0 loads scene levelCount - 1, and next from the
            // last scene loads scene 0.
            if (index < 0)
                index = Application.levelCount - 1;
            Application.LoadLevel(index);
        }
        else if (Input.GetKeyDown(nextLevelKey))
        {
            index = Application.loadedLevel + 1;
            if (index >= Application.levelCount)
                index = 0;
            Application.LoadLevel(index);
        }
	}
}
