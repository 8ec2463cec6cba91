/*
 * Holds the current and previous chasing waste and raises a shared slowdown as new ones register,
 * recycling older ones. Its physics step only starts music once the attack begins, then disables
 * itself.
 */
using UnityEngine;

public class ChasingWasteManager : SawChaser
{
    public int accelerationSlowDownStep;
    public float newWasteSlowDown = 0.8f;

    ChasingWaste currentWaste;
    ChasingWaste previousWaste;
    int totalSlowDown;

    public int TotalSlowDown { get { return totalSlowDown; } }
    public ChasingWaste CurrentWaste { get { return currentWaste; } }
    public float RoomSpeedMultiplier { get {return roomSpeedMultiplier;} }

    public void RegisterWaste(ChasingWaste newWaste)
    {
        // The first two registrations only fill the slots. From the third on, the waste two back
        // goes to the pool.
        if (previousWaste)
        {
            totalSlowDown += accelerationSlowDownStep;
            previousWaste.GetComponent<ChasingWastePoolable>().ResetForPool();
        }

        previousWaste = currentWaste;
        currentWaste = newWaste;
    }

    protected override void FixedUpdate()
    {
        if (!ninja.AttackInProgress)
        {
            return;
        }

        GameObject.FindGameObjectWithTag("Background Randomizer").GetComponent<BackgroundRandomizer>().PlayMusic();
        enabled = false;
    }

    public bool Paused { get { return paused; } }
}
