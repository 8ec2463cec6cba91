/*
 * Sets the particle system's start color to targetColor every physics step, so a change to
 * targetColor shows in newly emitted particles.
 */
using UnityEngine;

public class ParticleStartColorAnimator : MonoBehaviour {
	public ParticleSystem particles;
	public Color targetColor;

	void FixedUpdate () {
		particles.startColor = targetColor;
	}
}
