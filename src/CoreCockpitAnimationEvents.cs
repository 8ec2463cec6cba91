/*
 * Forwards animation events: one splits the cockpit into pieces, the other activates the black
 * spirit.
 */
using UnityEngine;

public class CoreCockpitAnimationEvents : MonoBehaviour {
	public CoreBlackSpirit blackSpirit;
	public CoreCockpit cockpit;
	public SplitToPieces splitToPieces;
	
	public void Die ()
	{
		splitToPieces.Activate(0);
	}

	public void ActivateBlackSpirit ()
	{
		blackSpirit.Activate();
	}
}
