/*
 * When hurt, pushes the body along the player's facing direction, splits the armor into pieces and
 * shows the torso sprite. It then slows the body every physics step until a delayed Recover hands
 * control back to the Enemy and disables the component. Reset undoes the visuals and drops any
 * pending recovery.
 */
using UnityEngine;

public class FactoryBMHurtEffect : EnemyHurtEffect {

	public float knockBackForce;
	public float knockBackSlowDown;
	public float recoverDelay;
	public SplitToPieces armorSplitToPieces;
	public TeknoGarrizaTorsoHack torsoHack;

	private bool activated;

	private void FixedUpdate () {
		if (activated) {
			// Multiplying by a factor below 1 each step decays speed geometrically; e.g. 0.9
			// leaves about 35% after ten steps.
			GetComponent<Rigidbody2D>().velocity *= knockBackSlowDown;
		}
	}
	public override void HurtEffect () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		Helpers.AddImpulseForce (GetComponent<Rigidbody2D> (), player.transform.right * knockBackForce);
		armorSplitToPieces.Activate (0);
		torsoHack.visible = true;
		activated = true;
		// FixedUpdate only runs while enabled, so this starts the slowdown and Recover's disable
		// ends it, even though activated stays set until Reset.
		enabled = true;
		Invoke ("Recover", recoverDelay);
	}

	void Recover () {
		Enemy enemy = GetComponent<Enemy>();
		if (enemy) {
			enemy.RecoverFromHurting ();
		}
		enabled = false;
	}

	public void Reset () {
		// Drops a pending Recover so a reset object is not handed back to the Enemy afterwards.
		CancelInvoke ();
		armorSplitToPieces.ResetBodyParts ();
		torsoHack.visible = false;
		activated = false;
	}
}
