/*
 * Sets one bool parameter on the sibling Animator once, at start.
 */
using UnityEngine;

public class AnimatorBoolSetter : MonoBehaviour
{
	public string boolName;
	public bool boolValue;

	private void Start ()
	{
		GetComponent<Animator> ().SetBool (boolName, boolValue);
	}
}
