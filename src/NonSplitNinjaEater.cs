/*
 * Overrides eating with a no-op, so the assigned ninja is never split.
 */
using UnityEngine;

public class NonSplitNinjaEater : NinjaEater {

	public override void EatNinja () {}
}
