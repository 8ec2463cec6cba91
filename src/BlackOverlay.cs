/*
 * One full-screen black overlay reached through static FadeIn and FadeOut calls that set animator
 * triggers; the last instance to run Awake becomes the static one.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackOverlay : MonoBehaviour 
{	
	public Animator animator;
	public Image overlay;
	public Canvas canvas;

	private static BlackOverlay instance;

	void Awake()
	{
		instance = this;
		// Unparented and reset so it sits at the world origin wherever it was placed.
		transform.parent = null;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		canvas.gameObject.SetActive(true);
	}
	
	private void StartFadeIn()
	{
		animator.SetTrigger("Fade In");
	}

	private void StartFadeOut()
	{
		animator.SetTrigger("Fade Out");
	}

	public static void FadeIn()
	{
		if (instance) instance.StartFadeIn();
	}

	public static void FadeOut()
	{
		if (instance) instance.StartFadeOut();
	}

	public static bool IsBlack
	{
		// Counts as black only once the overlay's alpha has reached 1.
		get{return instance.overlay.color.a >= 1.0f;}
	}
}
