/*
 * Base for timed power-ups. Activate sets the remaining time to lifeTime and turns the mode on.
 * Update counts that time down with scaled frame time and switches to disabling once it reaches
 * zero or below. FixedUpdate calls HandlePowerUp while on and HandleDisabling while disabling, and
 * does nothing while off. Subclasses supply all four hooks.
 */
using UnityEngine;

public abstract class InfinitePowerUp : MonoBehaviour {
    public enum Mode { on, off, disabling }
	protected Mode mode = Mode.off;

	public float lifeTime;
	private float currentLifeTime;

    /// <summary>
    /// Fraction of life left, for example 2.5 of 10 seconds gives 0.25; it can dip slightly below
    /// zero on the frame that expires.
    /// </summary>
    public float Vitality => currentLifeTime / lifeTime;

    void Awake () {
		transform.parent = null;
	}
	
	void Update () {
        if(mode != Mode.on) return;

        currentLifeTime -= Time.deltaTime;

		if(currentLifeTime <= 0){
			mode = Mode.disabling;
			StartDisabling();
		}
	}

	void FixedUpdate () {
        if(mode == Mode.off) return;

        if(mode == Mode.on) HandlePowerUp(); else HandleDisabling();
	}

	public void Activate(){
		mode = Mode.on;
		currentLifeTime = lifeTime;
		StartActivation();
	}

	public void ShutDown(){
		// A running power-up goes on to its disabling, so Update does not start it again.
		if(mode == Mode.on) mode = Mode.disabling;
		StartDisabling();
		// Zeroing the time makes Vitality read 0 at once, which PowerUpMeter uses to hide the
		// meter; StartDisabling runs even if the mode was already off.
		currentLifeTime = 0;
	}

	protected abstract void HandleDisabling();
	protected abstract void HandlePowerUp();
	protected abstract void StartDisabling();
	protected abstract void StartActivation();
}
