/*
 * Runs the end of the fight in one call: it activates the mass disabler and fader, splits the
 * base, hides both old camera height modifiers and applies the new one.
 */
using UnityEngine;

public class BobcatRebornOutro : MonoBehaviour
{
    public MassDisabler massDisabler;
    public MassFader massFader;
    public SplitToPieces splittingBase;
    public CameraHeightModifier highHeightModifier;
    public CameraHeightModifier lowHeightModifier;
    public CameraHeightModifier newHeightModifier;

    public void Activate()
    {
        massDisabler.Activate();
        massFader.Activate();
        splittingBase.Activate();

        lowHeightModifier.gameObject.SetActive(false);
        highHeightModifier.gameObject.SetActive(false);
        newHeightModifier.ChangeCameraSettings();
    }

}
