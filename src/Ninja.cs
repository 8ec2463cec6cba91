/*
 * Drives the player character. Move, MoveTowards and StopMoving store a walk direction that
 * FixedUpdate passes to Mover, and Attack starts Mover's free move toward an enemy. When Mover is
 * close enough, Kill makes the body kinematic and turns input off until StopAttacking gives back a
 * jump and the input. TakeDamage is absorbed once by a registered shield; otherwise it kills the
 * ninja and hands off to a death screen or the GameManager, and Respawn undoes the death.
 */
using UnityEngine;

public class Ninja : MonoBehaviour
{
    public string deathSound;
    public bool godMode;
    public float delayForKillAnimation, delayForLevelRestart, secondAttackSoundDelay;
    public float postAttackJumpForce;
    public AttackSplash attackSplash;
	private DamageShield shield;
	public NinjaWallDetector wallDetector;

    Mover mover;
    public Animator animator;
    public LayerMask attackPositionRaycastLayers;
    public float attackRaycastZ;
    public Vector2 attackOffset;

    Vector3? moveDirection;
    InputManager inputManager;
    bool dead;
    int defaultLayer;
    int attackLayer;
    ScoreManager scoreManager;
    NinjaKarmaText karmaText;
    public DeathSpot deathSpot;
    public SplitToPieces splitToPieces;
    public NinjaAnimations ninjaAnimations;
    public NinjaParticles ninjaParticles;
    public Transform keyPosition;
    Quaternion startRotation;
    Animator glowAnimator;
    int level;
    public Transform wingsFollowObject;

    void Start()
    {
        startRotation = transform.rotation;
        mover = GetComponent<Mover>();
        // The InputManager and ScoreManager are taken from the main camera, not from this object.
        inputManager = Camera.main.GetComponent<InputManager>();
        defaultLayer = LayerMask.NameToLayer("Player");
        attackLayer = LayerMask.NameToLayer("Player Attacking");
        scoreManager = Camera.main.GetComponent<ScoreManager>();
        karmaText = FindObjectOfType<NinjaKarmaText>();

		// point distance based parameters at the exit, if the player has them
		RTPDistanceParameterSetter rtpSetter = GetComponent<RTPDistanceParameterSetter>();
		if(rtpSetter)
		{
			GameObject exit = GameObject.FindGameObjectWithTag("Exit");
			if(exit)
				rtpSetter.distanceObject = exit.transform;
		}

        // saw attack splash does not scale correctly if it's a child of ninja, scaling handled in their scripts
        attackSplash.transform.parent = null;
        level = InfiniteDataManager.GetSkinLevel(gameObject.name);
        glowAnimator = transform.Find("Spirit Glow Effect").GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // During the kill pause or after death, the layer, walking and model rotation are not
        // updated.
        if (dead || Attacking)
            return;

        if (GoingForAttack)
            HandleGoingForAttack();

        gameObject.layer = AttackInProgress ? attackLayer : defaultLayer;
        mover.floorDetector.registerRotatingPlatforms = !AttackInProgress;

        HandleWalking();
        HandleModelRotation();
    }
    void HandleModelRotation()
    {
        // When the ninja stands still on a rotating platform outside an attack, the model's parent
        // turns its right axis toward the platform centre, projected onto the XY plane, and flips
        // 180 degrees about its own X axis when the ninja faces left. In every other case its
        // local rotation is reset.
        if (!AttackInProgress && OnRotatingPlatform && !Walking)
        {
            Vector3 attachLine = mover.RotatingPlatform.position - transform.position;
            attachLine = Vector3.ProjectOnPlane(attachLine, Vector3.forward);

            animator.transform.parent.right = attachLine.normalized;
            if (transform.right.x < 0)
                animator.transform.parent.Rotate(Vector3.right * 180);
        }
        else
            animator.transform.parent.localRotation = Quaternion.identity;
    }
    void HandleWalking()
    {
        // Only the x of the stored direction is passed on; with no direction stored, or during an
        // attack approach, the horizontal input is 0.
        if (!GoingForAttack && moveDirection.HasValue)
            mover.MoveHorizontally(moveDirection.Value.x);
        else
            mover.MoveHorizontally(0);
    }

    void HandleGoingForAttack()
    {
        if (mover.CloseEnough)
        {
            Kill();
            mover.Stop();
        }
    }

	/// <summary>
	/// Returns true only if this call killed the ninja. God mode or an earlier death ignore the
	/// hit, and a registered shield takes exactly one hit, receives the killer and is then dropped.
	/// </summary>
	public bool TakeDamage(Transform killer, bool split = false)
	{
		if (godMode || dead)
			return false;

		if (shield) {
			shield.Activate(killer);
			shield = null;
			return false;
		}

		InfiniteDataManager.ReportDeath();
        // dead is set first so any further hit returns false straight away; physics and animations
        // are switched off only after the restart is requested.
        dead = true;
        // A pending end of the kill pause would wake the corpse and give input back.
        CancelInvoke("StopAttacking");
        deathSpot.Activate(killer,transform.position);
        StopMoving();
        mover.Stop();
        SoundManager.PlaySound(deathSound);
        inputManager.NinjaDeath();
        // An endless run opens its death screen; a story level restarts through its Manager.
        DeathScreen deathScreen = Camera.main.GetComponent<DeathScreen>();
        if (deathScreen)
            deathScreen.Activate();
        else
            Manager.GameManager.DeathRestart();
        ToggleDeathComponents(false);

        if (split)
            Split();

        return true;
    }

    public void Split()
    {
        splitToPieces.Activate(0f);
    }

    /// <summary>
    /// Passing false turns off the Mover, collider, animations and particles and makes the body
    /// kinematic, which also makes Attacking read true; passing true restores them.
    /// </summary>
    void ToggleDeathComponents(bool value)
    {
        mover.enabled = value;
        GetComponent<Collider2D>().enabled = value;
        GetComponent<Rigidbody2D>().isKinematic = !value;
        ninjaAnimations.enabled = value;
        ninjaAnimations.SetDeath(!value);
        ninjaParticles.Toggle(value);
    }

    public void Respawn(Vector3 position)
    {
        dead = false;
        mover.ResetMover();
        transform.position = position;
        transform.rotation = startRotation;
        splitToPieces.ResetBodyParts();
        ToggleDeathComponents(true);
    }

    public void Attack(Enemy enemy)
    {
        enemy.GetAttacked();
        StopMoving();
       
        Vector3 direction = enemy.transform.position - transform.position;
        SetRotation(new Vector3(direction.x, 0).normalized, false);
        mover.Move(enemy);
        
        // The target offset is placed on the ninja's side of the enemy: an enemy to the right
        // gives sign -1, so attackOffset (0.5, 0.2) becomes (-0.5, 0.2). If a wall is found there,
        // the x part is dropped, and if that point is blocked too, no offset is used.
        float directionSign = -Mathf.Sign(direction.x);

        Vector3 offset = new Vector3(attackOffset.x * directionSign, attackOffset.y);
		if(IsThereAWall(enemy.AttackTarget.position + offset))
		{
            offset = new Vector3(0, offset.y);

            if (IsThereAWall(enemy.AttackTarget.position + offset))
                offset = Vector3.zero;
        }

        mover.freeMoveTargetOffset = offset;

    }

    private bool IsThereAWall(Vector2 position)
    {
        // Casts a 0.1-unit ray downward from the point; any hit on attackPositionRaycastLayers
        // counts as a wall.
        return Physics2D.Raycast(position, Vector3.down, 0.1f, attackPositionRaycastLayers);
    }

    /// <summary>
    /// Ignored during an attack approach. A point to the right of the ninja makes it face and walk
    /// right; a point level with or left of the ninja gives left.
    /// </summary>
    public void MoveTowards(Vector3 position)
    {
        if (GoingForAttack)
            return;

        Vector3 direction = position.x > transform.position.x ? Vector3.right : Vector3.left;
        SetRotation(direction);
        moveDirection = direction;

        // In the air against a wall the direction is cleared at once, so FixedUpdate gives no
        // horizontal input.
        if (!mover.Grounded && wallDetector.Obstructed)
            StopMoving();
    }

    public void Move(int direction)
    {
        if (GoingForAttack)
            return;

        Vector3 v = direction > 0 ? Vector3.right : Vector3.left;
        SetRotation(v);
        moveDirection = v;

        if (!mover.Grounded && wallDetector.Obstructed)
            StopMoving();
    }

    /// <summary>
    /// Turning is skipped while layer 0 of the animator is in the Ninja Afterjump state, unless the
    /// caller passes false as Attack does.
    /// </summary>
    void SetRotation(Vector3 direction, bool ignoreIfAfterJumping = true)
    {
        if (ignoreIfAfterJumping)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Ninja Afterjump"))
                return;
        }
        transform.right = direction;
    }

    /// <summary>
    /// Mover is halted only when the ninja is grounded and not approaching an enemy, so an airborne
    /// jump or an attack approach keeps running.
    /// </summary>
    public void StopMoving()
    {
        moveDirection = null;
        
        if (!GoingForAttack && mover.Grounded)
            mover.Stop();
    }

    /// <summary>
    /// The splash plays on every call, but a body that is already kinematic does not restart the
    /// pause. Otherwise motion and the free move stop, the body turns kinematic (which is what
    /// Attacking reads), input goes off, and StopAttacking is invoked by name after
    /// delayForKillAnimation.
    /// </summary>
    public void Kill()
    {
        attackSplash.Activate(transform.position);
        if (Attacking)
            return;
            
        mover.Stop();
        mover.StopFreeMoving();
        GetComponent<Rigidbody2D>().isKinematic = true;
        inputManager.InputOff();
        Invoke("StopAttacking", delayForKillAnimation);
    }

    public void StopAttacking()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().WakeUp();
        Helpers.AddImpulseForce(GetComponent<Rigidbody2D>(), Vector2.up * postAttackJumpForce);
        inputManager.InputOn();
    }


    public void ReceiveSpirit(int karmaWorth)
    {
        // A story level's ScoreManager keeps the karma for the exit and the karma text over the
        // ninja counts it up; an endless run banks it as money.
        if (scoreManager)
        {
            scoreManager.GainKarma(karmaWorth);
            karmaText.ReceiveSpirit(karmaWorth);
        }
        else
            Camera.main.GetComponent<InfiniteScoreManager>().GainMoney(karmaWorth);
        glowAnimator.Play("Glow", -1, 0f);
    }

    public int Level { get { return level; } }

    public bool Grounded { get { return mover.Grounded; } }
    public bool GoingForAttack { get { return mover.MovingFreely; } }
    /// <summary>
    /// Read straight from the kinematic flag, so it is true during the kill pause and also while
    /// dead.
    /// </summary>
    public bool Attacking { get { return GetComponent<Rigidbody2D>().isKinematic; } }
    public bool Walking { get { return mover.MovingHorizontally; } }
    public bool Dead { get { return dead; } }

    public bool Falling
    {
        get
        {
            return !mover.Grounded && !GoingForAttack && !Attacking;
        }
    }

    public bool Afterjumping
    {
        get
        {
            return GetComponent<Rigidbody2D>().velocity.y > 0;
        }
    }

	public void RegisterShield (DamageShield newShield)
	{
		shield = newShield;
	}

    public bool AttackInProgress { get { return Attacking || GoingForAttack; } }

    public bool OnRotatingPlatform { get { return mover.RotatingPlatform; } }

    public Transform AttackTarget
    {
        get
        {
            if (!AttackInProgress)
                return null;

            return mover.FreeMoveTarget;
        }
    }

    public void ChangeAnimationsToNormalUpdate()
    {
        ninjaAnimations.ninjaAnimations.updateMode = AnimatorUpdateMode.Normal;
    }

}
