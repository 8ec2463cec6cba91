/*
 * Counts a hit when the axe's trigger touches a BobcatRebornAxeTarget while the axe is on the
 * player's side of the boss. A hit damages the boss, activates the target and, if splash particles
 * are set, makes a splash at the lower of the two contact points.
 */
using UnityEngine;

public class BobcatRebornAxe : MonoBehaviour 
{

	public string counterPartName;
	public BobcatReborn bobcat;

	public Transform leftContactPoint;
	public Transform rightContactPoint;
	public SplashParticles splashParticles;

	void OnTriggerEnter2D(Collider2D other)
	{
		BobcatRebornAxeTarget target = other.GetComponent<BobcatRebornAxeTarget>();
		if(target)
		{

			int ninjaDirection = bobcat.NinjaDirection;
			// For example, with the player to the right (+1) and this axe left of the boss's x,
			// the touch is ignored.
			if(ninjaDirection == 1)
			{
				if(transform.position.x < bobcat.transform.position.x)
				{
					return;	
				}
			}
			if(ninjaDirection == -1)
			{
				if(transform.position.x > bobcat.transform.position.x)
				{
					return;	
				}
			}

			bobcat.TakeDamage();

			target.Activate();

			if(!splashParticles)
			{
				return;	
			}

			Transform contactPoint = leftContactPoint.position.y < rightContactPoint.position.y ? leftContactPoint : rightContactPoint;

			splashParticles.CreateSplash(
				contactPoint.position,
				Quaternion.identity);
		}
	}
}
