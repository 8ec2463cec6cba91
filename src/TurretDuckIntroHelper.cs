/*
 * Activating the helper enables the linked turret and turns the colliders on; FixedUpdate is
 * overridden to do nothing.
 */
using UnityEngine;

public class TurretDuckIntroHelper : IntroScalerColliderEnabler
{
    public TurretDuck turretDuck;

    protected override void FixedUpdate()
    {

    }

    public void ActivateIntroHelper()
    {
        turretDuck.enabled = true;
        ToggleColliders(true);
    }
}
