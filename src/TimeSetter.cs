/*
 * Sets the global time scale once on start; for example, 0.5 runs the game at half speed.
 */
using UnityEngine;

public class TimeSetter : MonoBehaviour
{
    public float timeScale;

    void Start()
    {
        Time.timeScale = timeScale;
    }
}
