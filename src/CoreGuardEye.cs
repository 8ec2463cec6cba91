/*
 * A boss eye that accepts damage only after GetAttacked. Each accepted hit moves its hit box to
 * layer 0 for four seconds, plays a sound, flashes a part after a delay, and GetHurt closes damage
 * again. Dying passes the delay on to CoreGuard.Die.
 */
using UnityEngine;
using System.Collections;

public class CoreGuardEye : Enemy{
	public Collider2D ignoreLaser;
	public CoreGuard coreGuard;
	public SpriteFlasher partFlasher;
	private bool canTakeDamage;
	public string damageSoundEvent;
	private int hitBoxLayer;

	public override void Start(){
		// Stops the listed laser collider from colliding with this collider.
		Physics2D.IgnoreCollision(ignoreLaser,GetComponent<Collider2D>());
		base.Start();
		// Saved so ResetHitBoxLayer can restore it.
		hitBoxLayer=hitBox.layer;
	}

	public override void Hurt (float delay, bool giveSpirits=false, bool applyHitEffect = false){
		if (!canTakeDamage){return;}
		hitBox.layer=0;
		Invoke("ResetHitBoxLayer",4f);
		SoundManager.PlayParentedSound (damageSoundEvent, gameObject);
		// The flash starts after half of delay times splitDelay. For example, delay 2 and
		// splitDelay 1 give 1 second.
		Invoke ("ActivatePartFlasher",delay*splitDelay*0.5f);
		base.Hurt(delay,giveSpirits,applyHitEffect);
	}

	protected override void GetHurt(float delay){
		base.GetHurt(delay);
		canTakeDamage=false;
	}

	void ResetHitBoxLayer(){
		hitBox.layer=hitBoxLayer;
	}

	void ActivatePartFlasher(){
		partFlasher.StartFlashing();
	}

	public override void GetAttacked(){
		base.GetAttacked();
		canTakeDamage=true;
	}

	protected override void Die(float delay){
		coreGuard.Die(delay);
		base.Die(delay);
	}
}
