/*
 * Moves with the main camera; Die fades it out and removes only this component, leaving the
 * Animator running.
 */
using UnityEngine;

public class WalkTutorial : MonoBehaviour 
{	
	public float fadeSpeed;
	public bool disableOnStart;

	void Start()
	{
		transform.parent = Camera.main.transform;
		if(disableOnStart)
		{
			gameObject.SetActive(false);
		}
	}

	public void Die()
	{
		Animator animator = GetComponent<Animator>();
		
		animator.SetTrigger("Fade Out");

		Destroy(this);
		}
}
