using UnityEngine;

public class ToxicDragonPart : Enemy {

	/// <summary>
	/// An empty override means Enemy's own Start setup never runs.
	/// </summary>
	public override void Start () {
		// do not remove for override.
	}
}
