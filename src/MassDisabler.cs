using UnityEngine;

/// <summary>
/// Deactivates every listed object at once.
/// </summary>
public class MassDisabler : MonoBehaviour
{
	public GameObject[] targets;

	public void Activate ()
	{
		for (int i = 0; i < targets.Length; i++)
		{
			if (targets[i])
				targets[i].SetActive(false);
		}
	}
}
