/*
 * Accepts PlaySound calls, such as those from animation events, and does nothing.
 */
using UnityEngine;

public class DummyAnimationEvents : MonoBehaviour
{
	public void PlaySound (string sound)
	{
	}
}
