/*
 * Marker for the ninja's death that the camera follows before it glides back to the ninja.
 * Activate places it at the killer, or beside spikes, unparents it and points the camera at it.
 * ActivateContinuation enables FixedUpdate, which moves the marker along continueMotion from its
 * start toward the ninja. When the motion is off, the marker disables itself, flips and resets the
 * exit hole, unpauses the saw chaser, resets the camera and input, plays a sound and unlocks
 * spawning after a delay.
 */
using UnityEngine;

public class DeathSpot : MonoBehaviour
{
    public FollowTarget followTarget;
    public ExitHole exitHole;

    private Ninja ninja;
    private static string continueSound = "Fubu/3Stars China";

    public CurveTicker continueMotion;
    private Vector3 continueStartPosition;

    private static float spawningUnlockDelay = 1f;

    private void Start() {
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
        // z is pinned to -2 here and in Activate, while FixedUpdate keeps the current z, so the
        // glide only changes x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, -2);
        // Disabled until ActivateContinuation has recorded a start position.
        enabled = false;
    }

    private void FixedUpdate() {
        if(continueMotion.Off) {
            enabled = false;
            exitHole.FlipAndReset();
            ResumeGame();
        }
        else {
            // This is a linear blend by the curve value: start (0,0), ninja at (4,2) and Value 0.5
            // give (2,1). The ninja's position is read every step, so the marker follows a moving
            // ninja.
            Vector3 difference = ninja.transform.position - continueStartPosition;
            Vector3 newPosition = continueStartPosition + difference * continueMotion.Value;
            transform.position = new Vector3(newPosition.x, newPosition.y, transform.position.z);

            continueMotion.Tick();
        }
    }

    private void ResumeGame() {
        GameObject.FindGameObjectWithTag("Saw Chaser").GetComponent<SawChaser>().Unpause();
        Camera.main.GetComponent<CameraFollow>().Reset(false);
        Camera.main.GetComponent<InputManager>().ResetInput();

        // Spawner.UnlockSpawning runs spawningUnlockDelay (1 s) after the camera and input are
        // reset.
        Invoke("UnlockSpawning", spawningUnlockDelay);

        SoundManager.PlaySound(continueSound);
    }

    private void UnlockSpawning() {
        Spawner.UnlockSpawning();
    }

    public void Activate(Transform killer, Vector3 ninjaPosition) {
        exitHole.Reset();
        followTarget.target = null;

        // With a null killer the marker keeps its current position.
        if(killer != null) {
            if(killer.GetComponent<Spikes>()) {
                var difference = ninjaPosition - killer.transform.position;
                // Spikes put the marker one unit from the ninja, on the spike side: ninja (0,3)
                // and spikes (0,0) give direction (0,1), so the marker goes to (0,2).
                transform.position = ninjaPosition - new Vector3(difference.x, difference.y).normalized;
            }
            else
                transform.position = killer.position;
        }

        transform.parent = null;
        transform.position = new Vector3(transform.position.x, transform.position.y, -2);

        gameObject.SetActive(true);

        var cam = Camera.main.GetComponent<CameraFollow>();
        cam.ChangeTarget(transform, true);
        // A zero yOffset makes the camera center on the marker.
        cam.yOffset = 0;
    }

    public void ActivateContinuation() {
        enabled = true;

        // The glide starts wherever Activate left the marker.
        continueStartPosition = transform.position;

        continueMotion.ResetMotion();

        followTarget.enabled = false;
    }
}
