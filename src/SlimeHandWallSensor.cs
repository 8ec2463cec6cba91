/*
 * Makes the linked slime hand retreat when this trigger touches any collider without a
 * SlimeHandPipeCollider.
 */
using UnityEngine;

public class SlimeHandWallSensor : MonoBehaviour
{
	public SlimeHand slimeHand;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (!other.GetComponent<SlimeHandPipeCollider>())
			slimeHand.Retreat();
	}
}
