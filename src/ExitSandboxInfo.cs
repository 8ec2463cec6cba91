/*
 * Map button whose activation calls SandboxInfo.Deactivate.
 */
using UnityEngine;

public class ExitSandboxInfo : MapButton {
	public override void Activate () {
		SandboxInfo.Deactivate();
	}
}
