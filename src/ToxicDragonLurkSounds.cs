/*
 * Drives the inherited platform mover sounds from the sibling ToxicDragon's lurk motion.
 */
using UnityEngine;

public class ToxicDragonLurkSounds : PlatformMoverSounds {

	protected override void Start () {
		motion = GetComponent<ToxicDragon>().lurkMotion;
	}
}
