/*
 * Any 2D collider entering marks the tutorial passed and hides this trigger.
 */
using UnityEngine;

public class TutorialPassTrigger : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other)
	{
		InfiniteDataManager.TutorialPassed();
		gameObject.SetActive(false);
	}
}
