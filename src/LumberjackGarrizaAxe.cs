/*
 * Spikes whose collider turns on once the lumberjack dies and turns off when the connected sprite
 * has faded to alpha 0.2 or below. The cycle re-arms when the lumberjack is alive again. An enemy
 * touching the axe reports achievement progress.
 */
using UnityEngine;

public class LumberjackGarrizaAxe : Spikes {

	public Enemy lumberjack;
	public SpriteRenderer connectedSpriteRenderer;

	private Mode mode;
	enum Mode {alive, dead, gone}

	private void FixedUpdate () {
		// At most one transition happens per step, always in the order alive, dead, gone, alive.
		if (mode == Mode.alive && lumberjack.Dead) {
			GetComponent<Collider2D>().enabled = true;
			mode = Mode.dead;
		} else if (mode == Mode.dead && connectedSpriteRenderer.color.a <= 0.2f) {
			mode = Mode.gone;
			GetComponent<Collider2D>().enabled = false;
		} else if (mode == Mode.gone && !lumberjack.Dead) {
			mode = Mode.alive;
		}
	}

	protected override void OnTriggerEnter2D (Collider2D other) {
		base.OnTriggerEnter2D (other);
		Enemy enemy = other.GetComponent<Enemy> ();
		if (enemy) {
			AchievementGateway.ReportProgress ("A_WILD_AXE_APPEARS", 100);
		}
	}
}
