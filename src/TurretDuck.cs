/*
 * An enemy turret that aims its rotating part at the Player-tagged Ninja while the ninja is inside
 * any of its TurretDuckArea triggers, and idles otherwise. Each physics step eases the aim toward
 * the ninja and clamps the z angle between minAngle and maxAngle. Once attacked, the animator is
 * disabled and aiming stops. WakeUp undoes that and makes the body kinematic, but leaves the
 * component disabled, so FixedUpdate does not run until it is enabled again.
 */
using UnityEngine;

public class TurretDuck : Enemy
{
    public float rotationSpeed;
    public float minAngle;
    public float maxAngle;
    public Transform rotatingPart;
    public TurretDuckArea[] turretAreas;
    public Animator turretAnimator;

    private Quaternion startRotation;
    private Ninja ninja;
    private bool attacked;

    public override void Start()
    {
        base.Start();
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
    }

    private bool NinjaInArea
    {
        get
        {
            // True as soon as any area reports the ninja; with an empty array it is always false.
            for (int i = 0; i < turretAreas.Length; i++)
            {
                if (turretAreas[i].Occupied)
                    return true;
            }

            return false;
        }
    }

    private void FixedUpdate()
    {
        if (attacked)
            return;
        if (NinjaInArea)
            HandleAttacking();
        else
            HandleIdle();
    }

    private void HandleAttacking()
    {
        turretAnimator.SetBool("Attacking", true);

        Vector3 lookDirection = (ninja.transform.position - rotatingPart.position).normalized;
        Vector3 cross;
        // cross is the look direction turned 90°, counter-clockwise normally and clockwise when
        // the part is vertically flipped, and the flip state is passed on to Helpers.LookRotation.
        bool inverted = Helpers.IsTransformVerticallyFlipped(rotatingPart);
        if (inverted)
            cross = new Vector3(lookDirection.y, -lookDirection.x);
        else
            cross = new Vector3(-lookDirection.y, lookDirection.x);

        Quaternion lookRotation = Helpers.LookRotation(cross, !inverted);

        // Moves a fraction of the remaining turn each step; for example, rotationSpeed 5 at a 0.02
        // s step covers 10% of it.
        lookRotation = Quaternion.Lerp(rotatingPart.rotation, lookRotation, rotationSpeed * Time.fixedDeltaTime);

        // eulerAngles.z runs from 0 to 360, so the limits are compared on that scale. An angle
        // outside them snaps to the nearer limit: with limits 30 and 150 and z at 200, the
        // differences are -50 and -170, so 150 is chosen.
        if (lookRotation.eulerAngles.z > maxAngle || lookRotation.eulerAngles.z < minAngle)
        {
            float maxDifference = Mathf.DeltaAngle(lookRotation.eulerAngles.z, maxAngle);
            float minDifference = Mathf.DeltaAngle(lookRotation.eulerAngles.z, minAngle);
            float setValue = Mathf.Abs(maxDifference) > Mathf.Abs(minDifference) ? minAngle : maxAngle;
            lookRotation.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y, setValue);
        }

        rotatingPart.rotation = lookRotation;
    }

    private void HandleIdle()
    {
        turretAnimator.SetBool("Attacking", false);
    }

    public override void WakeUp()
    {
        base.WakeUp();
        GetComponent<Rigidbody2D>().isKinematic = true;
        attacked = false;
        turretAnimator.enabled = true;
        turretAnimator.SetBool("Attacking", false);
        // The component stays disabled until something else enables it.
        this.enabled = false;
    }

    public void RotateAim(Quaternion rotation)
    {
        rotatingPart.rotation = rotation;
        startRotation = rotatingPart.localRotation;
    }

    public override void GetAttacked()
    {
        base.GetAttacked();
        // With the animator disabled and attacked set, the turret stays in its current pose.
        turretAnimator.enabled = false;
        attacked = true;
    }

    public override void ResetForPool()
    {
        // The areas are cleared too, so a reused turret does not start with an old occupied flag.
        for (int i = 0; i < turretAreas.Length; i++)
        {
            turretAreas[i].ResetForPool();
        }
        base.ResetForPool();
    }
}
