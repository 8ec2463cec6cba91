/*
 * After Activate, makes the dragon lurk at this transform every lurkInterval seconds. Once the
 * dragon passes freedomPoint on the x axis, it stops the loop and fires freedomSignals after
 * signalDelay seconds.
 */
using UnityEngine;

public class ToxicDragonHeadbang : MonoBehaviour
{
	public ToxicDragon toxicDragon;
	
	public Transform freedomPoint;
	public Signal[] freedomSignals;
	
	public float lurkInterval = 5;
	public float signalDelay = 3;
	
	void FixedUpdate()
	{
		if (toxicDragon.transform.position.x > freedomPoint.transform.position.x)
		{
			// CancelInvoke stops the pending Lurk before the signals are scheduled. Disabling the
			// component ends these checks, but Unity still runs the Invoke on a disabled
			// component.
			CancelInvoke();
			Invoke("InvokeSignals", signalDelay);
			enabled = false;
		}
	}
	
	void InvokeSignals()
	{
		for (int i = 0; i < freedomSignals.Length; i++)
		{
			freedomSignals[i].Invoke();
		}
	}
	
	void Lurk()
	{
		toxicDragon.Lurk(transform);
		// Rescheduling itself keeps the lurks repeating until CancelInvoke.
		Invoke("Lurk", lurkInterval);
	}
	
	[Signal]
	void Activate()
	{
		enabled = true;
		Lurk();
	}
}
