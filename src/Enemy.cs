/*
 * Base for pooled enemies, tracking hit points and a HealthState that moves between healthy,
 * hurting, being attacked, dying and dead. Hurt lowers hit points and calls either GetHurt or Die.
 * GetHurt hides the damage and hit boxes until RecoverFromHurting. Die schedules splitting,
 * flashing, deactivation and the return to the pool by timers, and Disable then plays the death
 * sound and scatters spirits in a ring. WakeUp restores full health and colliders on reuse, and
 * ResetForPool cancels any pending timers.
 */
using UnityEngine;

public abstract class Enemy : Poolable {

	public int hp = 1;
	public string enemyName;
	public bool grantScore = true;
	public SpriteFlasher flasher;
	public Transform alternateAttackTarget;
	public IntroScalerColliderEnabler introScalerHelper;
	public string deathSound;
	public bool splitOnDeath = true;
	public Animator animator;
	public SplitToPieces splitToPieces;
	public Pooler spiritPooler;
	public Pooler splashPooler;
	public int spiritCount;
	public float spiritDispersion;
	public NinjaEater ninjaEater;

	/// <summary>
	/// Hit points left, set from hp at Start and on each WakeUp.
	/// </summary>
	protected int currentHp;
	protected Collider2D ninjaDamageBox;
	protected GameObject hitBox;
	protected HealthState healthState;
	private bool grantSpirits;
	private bool hitEffectOn;
	private Ninja playerNinja;

	/// <summary>
	/// Seconds from Die until the return to the pool, counted independently of the disable delay.
	/// </summary>
	private static float poolDelay = 4.5f;
	/// <summary>
	/// Share of the death delay after which the split starts.
	/// </summary>
	protected static float splitDelay = 0.95f;

	public enum HealthState {
		healthy,
		beingAttacked,
		hurting,
		dying,
		dead
	}

	public bool BeingAttacked {
		get { return healthState == HealthState.beingAttacked; }
	}

	public bool Hurting {
		get { return healthState == HealthState.hurting; }
	}

	public bool Dying {
		get { return healthState == HealthState.dying; }
	}

	public bool Dead {
		get { return healthState == HealthState.dead; }
	}

	public HealthState StateOfHealth {
		get { return healthState; }
	}

	public Transform AttackTarget {
		// Falls back to this enemy's own transform when no alternate target is set.
		get { return alternateAttackTarget ? alternateAttackTarget : transform; }
	}

	public void DisableHitBox() {
		if (hitBox) {
			// Only the collider is switched off; the hit box object stays active.
			hitBox.GetComponent<Collider2D>().enabled = false;
		}
	}

	public virtual void Start() {
		// Requires children named "Ninja Damage Box" and "Hit Box", and a Player-tagged object
		// that carries a Ninja.
		ninjaDamageBox = transform.Find("Ninja Damage Box").GetComponent<Collider2D>();
		hitBox = transform.Find("Hit Box").gameObject;
		currentHp = hp;
		playerNinja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}

	public override void WakeUp() {
		base.WakeUp();
		enabled = true;
		healthState = HealthState.healthy;
		// Restores the physics that Die and GetAttacked made kinematic.
		GetComponent<Rigidbody2D>().isKinematic = false;
		currentHp = hp;
		hitEffectOn = false;

		if (hitBox) {
			hitBox.GetComponent<Collider2D>().enabled = true;
		}
		if (ninjaDamageBox) {
			ninjaDamageBox.gameObject.SetActive(true);
			ninjaDamageBox.enabled = true;
		}

		// Intro colliders start off, and IntroScalerColliderEnabler turns them on as the intro
		// scale grows.
		if (introScalerHelper) {
			introScalerHelper.ToggleColliders(false);
		}
	}

	public virtual void Hurt(float delay, bool giveSpirits = false, bool applyHitEffect = false) {
		// These flags are stored per hit and read later by Die, ApplyHitEffect and GrantSpirits.
		hitEffectOn = applyHitEffect;
		grantSpirits = giveSpirits;
		// With the default hp of 1, the first hit kills.
		currentHp--;
		if (currentHp < 1) {
			Die(delay);
		} else {
			GetHurt(delay);
		}
	}

	protected virtual void GetHurt(float delay) {
		healthState = HealthState.hurting;
		// Deactivates both boxes so neither touches the ninja until RecoverFromHurting.
		ninjaDamageBox.gameObject.SetActive(false);
		hitBox.SetActive(false);

		EnemyHurtEffect effect = GetComponent<EnemyHurtEffect>();
		if (effect) {
			// The effect's HurtEffect runs after the same delay.
			effect.GetHurt(delay);
		}

		Mover mover = GetComponent<Mover>();
		if (mover) {
			mover.Stop();
		}
	}

	public void RecoverFromHurting() {
		healthState = HealthState.healthy;
		enabled = true;
		GetComponent<Rigidbody2D>().isKinematic = false;
		ninjaDamageBox.gameObject.SetActive(true);
		ninjaDamageBox.enabled = true;
		hitBox.SetActive(true);
		hitBox.GetComponent<Collider2D>().enabled = true;
	}

	protected virtual void Die(float delay) {
		// Stops a second lethal hit from scheduling the timers again.
		if (Dying) {
			return;
		}
		healthState = HealthState.dying;

		if (splitToPieces && Helpers.PositionInScreen(transform.position, 2f)) {
			// Splits only when near the screen. With a delay of 1, the split starts at 0.95 s, the
			// hit effect at 0.475 s and deactivation at 1 s, while the pool reset comes at 4.5 s.
			splitToPieces.Activate(delay * splitDelay);
		}

		if (hitEffectOn) {
			Invoke("ApplyHitEffect", delay * splitDelay * 0.5f);
		} else if (flasher) {
			flasher.StartFlashing();
		}
		
		if (GetComponent<Rigidbody2D>()) {
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
		Invoke("Disable", delay);
		if (pool) {
			Invoke("ResetForPool", poolDelay);
		}

		// Score progresses only when the kill grants spirits and this enemy grants score, on a
		// camera that keeps an endless score.
		InfiniteScoreManager infiniteScore = Camera.main.GetComponent<InfiniteScoreManager>();
		if (grantSpirits && grantScore && infiniteScore) {
			infiniteScore.Progress();
		}
		enabled = false;
	}

	private void ApplyHitEffect() {
		if (flasher) {
			flasher.StartFlashing();
		}
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		if (follow) {
			follow.ApplyHitEffect();
		}
		// Expects the main camera to carry a HitEffectPositionOffsetter.
		Camera.main.GetComponent<HitEffectPositionOffsetter>().Activate(transform);
	}

	public override void ResetForPool() {
		base.ResetForPool();
		// Drops pending Disable, ApplyHitEffect and ResetForPool calls so a reused enemy is not
		// torn down by an earlier death.
		CancelInvoke();
		if (splitToPieces) {
			splitToPieces.ResetBodyParts();
		}
		if (ninjaEater) {
			// Clearing the eater's ninja lets an attack trigger that shares this eater re-arm.
			ninjaEater.ninja = null;
		}
	}

	protected virtual void Disable() {
		if (splashPooler) {
			splashPooler.SpawnFromPool();
		}
		SoundManager.PlayParentedSound(deathSound, gameObject);
		GrantSpirits();
		healthState = HealthState.dead;
		gameObject.SetActive(false);
	}

	protected virtual void GrantSpirits() {
		if (grantSpirits) {
			// With a spiritCount of 3 at ninja level 2, four spirits spawn 90 degrees apart from a
			// random start angle; a total of zero spawns none.
			int spiritsToCreate = spiritCount + playerNinja.Level - 1;
			Vector3 direction = Vector3.up;
			float randomStartAngle = Random.Range(0f, 360f);
			direction = Quaternion.AngleAxis(randomStartAngle, Vector3.forward) * direction;
			float angleStep = 360f / spiritsToCreate;
			for (int i = 0; i < spiritsToCreate; i++) {
				CreateSpirit(direction);
				direction = Quaternion.AngleAxis(angleStep, Vector3.forward) * direction;
			}
			InfiniteDataManager.ReportEnemyKill(enemyName);
		}
	}

	private void CreateSpirit(Vector3 direction) {
		if (spiritDispersion != 0f) {
			// Each spirit gets its own random tilt of up to spiritDispersion degrees either way.
			float dispersionAngle = Random.Range(-spiritDispersion, spiritDispersion);
			direction = Quaternion.AngleAxis(dispersionAngle, Vector3.forward) * direction;
		}
		Spirit spirit = spiritPooler.SpawnFromPool().GetComponent<Spirit>();
		// Each spirit is placed 5 units lower on z than the pooler.
		spirit.transform.position = spiritPooler.transform.position - Vector3.forward * 5f;
		spirit.GiveDirection(direction);
	}

	public virtual void GetAttacked() {
		// Both boxes stop interacting and the body is held in place while an attack trigger plays
		// its sequence.
		if (ninjaDamageBox) {
			ninjaDamageBox.gameObject.SetActive(false);
		}
		healthState = HealthState.beingAttacked;
		GetComponent<Rigidbody2D>().isKinematic = true;
		if (ninjaDamageBox) {
			ninjaDamageBox.enabled = false;
		}
		hitBox.GetComponent<Collider2D>().enabled = false;
		enabled = false;
	}
}
