/*
 * Keeps a tutorial marker over followTarget, or over the average position of targets, and once the
 * player's attack target is followTarget or its enemy dies, fires Disable triggers and stops
 * updating.
 */
using UnityEngine;

public class TutorialTarget : MonoBehaviour 
{
	public Transform followTarget;
	public Transform[] targets;
	public bool disableOnStart;
	public Animator animator;
	public Animator friendAnimator;
    private Enemy enemy;
    private Ninja ninja;

	void Start()
	{
        enemy = followTarget.GetComponent<Enemy>();
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();

		if(disableOnStart)
		{
			gameObject.SetActive(false);
		}
	}

	void FixedUpdate()
	{
		if(followTarget)
		{
			transform.position = new Vector3(followTarget.position.x, followTarget.position.y, transform.position.z);
		}
		else if(targets.Length > 0)
		{
			// E.g. targets at (0,0) and (4,2) place it at (2,1), keeping its own z.
			Vector3 positionSum = Vector3.zero;
			foreach(Transform target in targets)
			{
				positionSum += target.position;
			}
			
			Vector3 result = positionSum / (float)targets.Length;
			transform.position = new Vector3(result.x, result.y, transform.position.z);
		}

        if (!ninja)
            return;

		if(followTarget == ninja.AttackTarget || enemy.Dead)
		{		
		    animator.SetTrigger("Disable");
		
		    if (friendAnimator)
		    {
		    friendAnimator.SetTrigger("Disable");
		}
		
		// Disabling the component stops FixedUpdate, so the triggers fire only once.
		this.enabled = false;
	}
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}
}
