/*
 * Eating splits the assigned ninja if it and its animator exist, then clears the reference so a
 * second call does nothing.
 */
using UnityEngine;

public class NinjaEater : MonoBehaviour {

	[HideInInspector] public Ninja ninja;

	public virtual void EatNinja () {
		if (ninja && ninja.animator) {
			ninja.Split ();
			ninja = null;
		}
	}
}
