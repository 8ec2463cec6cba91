/*
 * Moves a spirit sprite along a curve from where it is at activation toward a target. When the
 * curve ends, it plays a sound and triggers a white-turning animation after a delay. Once the
 * sprite's color is white, it enables the collectable spirit and disables itself. Start disables
 * the component, so FixedUpdate runs only after Activate.
 */
using UnityEngine;

public class CoreBlackSpirit : MonoBehaviour {
	public SpriteRenderer spiritRenderer;
	public FollowTarget followTarget;
	public CollectableSpirit collectableSpirit;
	public CurveTicker floatMotion;
	public Transform target;
	public Animator animator;
	public string morphSound = "Boss/Core/Spirit Reborn";
	public float turnWhiteDelay = 0.2f;
	
	Vector3 trip;
	Vector3 startPosition;
	bool activationDelay;
	bool soundDelay;
	
	void Start () {
		enabled = false;
		collectableSpirit.trailRenderer.sortingOrder = collectableSpirit.trailLayer;
	}
	
	public void Activate () {
		enabled = true;
		startPosition = transform.position;
		// The curve value scales this offset, so a value of 0.5 puts the spirit halfway between
		// start and target.
		trip = target.position - startPosition;
		followTarget.enabled = false;
	}

	private void FixedUpdate () {
		if (soundDelay) {
			return;
		}
		if (activationDelay) {
			// Checks every step until the animator has set the color to white.
			if (spiritRenderer.color == Color.white) {
				ActivateCollectableParts ();
				enabled = false;
			}
			return;
		}
		if (floatMotion.Off) {
			Invoke("TurnWhite", turnWhiteDelay);
			SoundManager.PlayParentedSound(morphSound, gameObject);
			// Blocks later steps, so the sound and the delayed TurnWhite fire once; TurnWhite
			// clears it.
			soundDelay = true;
			return;
		}
		transform.position = startPosition + floatMotion.Value * trip;
		floatMotion.Tick();
	}
	
	void TurnWhite () {
		animator.SetTrigger("Turn White");
		activationDelay = true;
		soundDelay = false;
	}
	
	public void ActivateCollectableParts() {
		collectableSpirit.enabled = true;
	}
}
