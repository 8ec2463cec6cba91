/*
 * Destroys only this component, not its GameObject, on the first physics step where the Timer
 * created in Start from activationDelay reports done from FixedTick.
 */
using UnityEngine;

public class AlphaIntro : MonoBehaviour 
{
	SpriteRenderer spriteRenderer;
	Color startColor;
	public float fadeSpeed;
	public float activationDelay;
	Timer activationCooldown;
	
	void Awake () 
	{
	}
	
	void Start()
	{
		activationCooldown = new Timer(activationDelay, false);
	}
	
	void FixedUpdate () 
	{
		if(activationCooldown.FixedTick())
		{
			Destroy(this);
		}
	}
}
