/*
 * Checks this object's x each frame and fires the Retract trigger once x reaches xPosForRetract,
 * approaching from whichever side it started on. Retracting disables the component. A checkpoint
 * reset re-enables it and fires Extend, but only if it had retracted.
 */
using UnityEngine;


public class LaserRetractByPosition : MonoBehaviour, ResettableForCheckpoint {
    public Animator animator;

    public float xPosForRetract;
    bool retracted;
	Ninja ninja;

	bool goingRight = true;

	void Start() {
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
		if (xPosForRetract < transform.position.x) {
			goingRight = false;
		}
	}

	void Update() {
		if ((goingRight && transform.position.x >= xPosForRetract) || (!goingRight && transform.position.x <= xPosForRetract)) {
			Retract();
		}
	}


	void Retract() {
        animator.SetTrigger("Retract");
        enabled = false;
		retracted = true;
    }

    public void ResetForCheckpoint() {
        if (!retracted) {
            return;
        }
        enabled = true;
        retracted = false;
        animator.SetTrigger("Extend");
    }
}
