/*
 * Copies the Ninja's state into Animator parameters every frame: walking, attack approach,
 * falling, afterjump and edge flags, a random attack variant shared with the slash animator, turn
 * direction, hill slope and cog attaching. Ninja calls SetDeath when it dies or respawns.
 */
using UnityEngine;

public class NinjaAnimations : MonoBehaviour
{
    Ninja ninja;
	Mover mover;
    /// <summary>
    /// Attack variants are numbered 1 to this count; 0 means not attacking.
    /// </summary>
    public int attackAnimationCount = 4;
    public AttackPathEnemyDestroyer attackPathEnemyDestroyer;
    public Animator ninjaAnimations, slashAnimations;
    public FloorSensor floorSensor;


    bool wasFacingRight = true;
    int attackAnimationIndex;
    bool ninjaWasGoingForAttack;
    bool cogAttachLocked;
    public float hillYThreshold = .5f;



    bool IsNinjaFacingRight
    {
        get
        {
            return transform.right.x > 0;
        }
    }

	private void Start ()
	{
        ninja = GetComponent<Ninja>();
        mover = GetComponent<Mover>();
        wasFacingRight = IsNinjaFacingRight;
    }

    void Update ()
    {
        ninjaAnimations.SetBool("Walking", ninja.Walking);
        ninjaAnimations.SetBool("Going For Attack", ninja.GoingForAttack);
        ninjaAnimations.SetBool("Falling", ninja.Falling);
		ninjaAnimations.SetBool("Afterjumping", ninja.Afterjumping);
        ninjaAnimations.SetBool("On Edge", !floorSensor.FloorAhead);
        HandleAttackAnimations();
        HandleTurnAnimations();
        HandleHillAnimations();
        HandleCogAttaching();
    }

    void HandleCogAttaching()
    {
        ninjaAnimations.SetBool("Attaching", ninja.OnRotatingPlatform && !cogAttachLocked);
    }

    void UnlockCogAttach()
    {
        cogAttachLocked = false;
    }

    void HandleTurnAnimations()
    {
        bool IsFacingRight = IsNinjaFacingRight;

        if (ninja.Walking)
        {
            // Turning is 1 for a turn to the right and -1 for a turn to the left on the frame the
            // facing flips, else 0. It is only written while walking, so a turn while standing
            // keeps the last value.
            if (IsFacingRight && !wasFacingRight)
                ninjaAnimations.SetInteger("Turning", 1);
            else if (!IsFacingRight && wasFacingRight)
                ninjaAnimations.SetInteger("Turning", -1);
            else
                ninjaAnimations.SetInteger("Turning", 0);
        }

        wasFacingRight = IsFacingRight;
    }

    void HandleHillAnimations()
    {
        bool onDownHill = false, onUpHill = false;
        if(mover.SurfaceDirection.HasValue)
        {
            // A slope counts as a hill when the size of the normalized direction's y is at least
            // hillYThreshold, about 30 degrees with the default 0.5. A rising direction means
            // uphill when facing right and downhill when facing left; a falling direction means
            // the reverse.
            if(Mathf.Abs(mover.SurfaceDirection.Value.normalized.y) >= hillYThreshold)
            {
                float hillDirection = Mathf.Sign(mover.SurfaceDirection.Value.y);
                if(hillDirection > 0)
                {
                    if (IsNinjaFacingRight)
                        onUpHill = true;
                    else
                        onDownHill = true;
                }
                else
                {
                    if (IsNinjaFacingRight)
                        onDownHill = true;
                    else
                        onUpHill = true;
                }                
            }
        }

        ninjaAnimations.SetBool("On Uphill", onUpHill);
        ninjaAnimations.SetBool("On Downhill", onDownHill);
        ninjaAnimations.SetBool("Going Up", GetComponent<Rigidbody2D>().velocity.y > 0);
	}

    void HandleAttackAnimations()
    {
        // The stored variant is sent only while the body is kinematic; otherwise both animators
        // get 0.
        int index = ninja.Attacking ? attackAnimationIndex : 0;
        ninjaAnimations.SetInteger("Attacking", index);
        slashAnimations.SetInteger("Attacking", index);
        ninjaAnimations.SetBool("Air Attacking", attackPathEnemyDestroyer.EnemyAttacked);

        // A new variant is drawn on the rising edge of GoingForAttack, so it holds through the
        // kill pause that follows.
        if (!ninjaWasGoingForAttack && ninja.GoingForAttack)
            RandomizeAttackAnimation();

        ninjaWasGoingForAttack = ninja.GoingForAttack;

    }

    public void SetDeath(bool value)
    {
        ninjaAnimations.SetBool("Dead", value);
        slashAnimations.SetInteger("Attacking", 0);
    }

    void RandomizeAttackAnimation()
    {
        // The int overload of Random.Range excludes the maximum, so the default count of 4 yields
        // 1 to 4.
        attackAnimationIndex = Random.Range(0, attackAnimationCount) + 1;
    }

	
	
}
