/*
 * Shows or hides a sandbox message by reversing its AlphaFaders' curves and switching its
 * colliders, through a static instance set on Awake. Each flip reverses every fader, so successive
 * activations alternate fade direction. While the first collider is enabled, the object drifts
 * right at 0.2 units per second.
 */
using UnityEngine;

public class SandboxInfo : MonoBehaviour 
{
	private static SandboxInfo instance;
	public GameObject message;
	public float activationDelay;
	public AlphaFader[] faders;
	public Collider[] colliders;

	private void Awake()
	{
		instance = this;
		FlipFaderDirections();
		ToggleFaders(false);
	}

	private void Update()
	{
		// Reads colliders[0], so the array needs at least one element.
		if (colliders[0].enabled) transform.position += Time.deltaTime*Vector3.right * .2f;
	}

	private void ToggleColliders(bool value)
	{
		for (int i = 0; i < colliders.Length; ++i) colliders[i].enabled = value;
	}

	public void ToggleActivation(bool value)
	{
		FlipFaderDirections();
		ToggleFaders(true);
		ToggleColliders(value);
	}

	private void ToggleFaders(bool value)
	{
		for (int i = 0; i < faders.Length; ++i)
		{
			faders[i].enabled = value;
		}
	}

	private void FlipFaderDirections()
	{
		for (int i = 0; i < faders.Length; ++i)
		{
			faders[i].alphaMotion.FlipDirection();
		}
	}

	public void HandleActivation()
	{
		FlipFaderDirections();
		ToggleColliders(true);
	}

	public void FadersOn()
	{
		ToggleFaders(true);
	}

	public static void Activate()
	{
		instance.ToggleActivation(true);
	}

	public static void Deactivate()
	{
		instance.ToggleActivation(false);
	}
}
