/*
 * Holds lurk settings, a spot, a flip flag and a jump force, with no behaviour of its own.
 */
using UnityEngine;

public class ToxicDragonLurkEvent : MonoBehaviour
{
	public Transform lurkSpot;
	public bool flip;
	public float jumpForce = 750;
}
