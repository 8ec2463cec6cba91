using UnityEngine;
using System.Collections.Generic;

public class SplitToPieces : MonoBehaviour 
{
	public string bodyPartCollisionSound;
    public List<BodyPart> bodyParts;

	private Animator animator;

	void Awake () 
	{
		animator = GetComponent<Animator>();
	}
	
	public void Activate(float activationDelay = 0)
	{
		// Reference check if object has been deleted
		if (!animator)
		{
			animator = GetComponent<Animator>();
		}

		// A zero or negative delay splits at once.
		if (activationDelay <= 0)
		{		
			Split();
		}
		else 
		{
			Invoke("Split", activationDelay);
		}
	}
	
	private void Split()
	{
		if(animator)
		{
			animator.enabled = false;
		}
		
		// Randomize X direction
		int xDirection = 1;
		if(Random.Range(0,2) > 0)
		{
			xDirection = -1;
		}
		
        foreach(var b in bodyParts)
		{
			// The flip comes before use, so the first part gets the opposite of the drawn sign and
			// the rest alternate.
			xDirection *= -1;
			
			b.SetDirection(xDirection);					
			b.Activate ();
		}
	}

	/// <summary>
	/// Prepares for a new split
	/// </summary>
	public void ResetBodyParts()
	{
        foreach (var b in bodyParts)
		{
			b.ResetPart();
		}
		
		// We need to reset the animator too
		if(animator)
		{
			animator.enabled = true;
		}
	}
	
}
