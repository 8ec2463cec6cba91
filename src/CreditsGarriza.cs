/*
 * A patrolling enemy that, after its base death handling, takes a credits text from the pool and
 * sets it up with its title and name strings.
 */
using UnityEngine;

public class CreditsGarriza : PatrollingEnemy {
	public Pooler creditsTextPooler;
	public string titleText;
	public string nameText;

	protected override void Die(float delay)
	{
		base.Die(delay);
		CreditsText creditsText = creditsTextPooler.SpawnFromPool().GetComponent<CreditsText> ();
		creditsText.Setup (titleText, nameText);
	}
}
