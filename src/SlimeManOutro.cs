/*
 * On activation, sends Open to the roof mover and shows the key after keyAppearDelay seconds.
 */
using UnityEngine;

public class SlimeManOutro : MonoBehaviour
{
	public GameObject key;
	public float keyAppearDelay;
	public PlatformMover roofMover;
	
	[Signal]
	void Activate()
	{	
		roofMover.SendMessage("Open");
		Invoke("EnableKey", keyAppearDelay);
	}
	
	void EnableKey()
	{
		key.SetActive(true);
	}
}
