/*
 * Fires a repeating cycle of signals, each followed by its own wait before the next, wrapping to
 * the first after the last; a checkpoint reset restarts the cycle on the next Update.
 */
using UnityEngine;

[System.Serializable]
public class SignalTimePair 
{
	public Signal signal;
	public float time;
}


public class IntervalSignaler : MonoBehaviour, ResettableForCheckpoint 
{
	private SpittingWastePipe spittingWastePipe;
	
	public SignalTimePair[] signals;
	
	private int index;
	
	/*** MonoBehaviour Messages ***/
	
	void Start ()
	{
		InvokeNextSignal();
		
		spittingWastePipe = GetComponent<SpittingWastePipe>();
		
		// Update stays off except for one frame after a checkpoint reset.
		enabled = false;
	}
	
	void Update ()
	{
		InvokeNextSignal();
		enabled = false;
	}
	
	
	void InvokeNextSignal ()
	{
		signals[index].signal.Invoke();		
		// With times 1 and 2, this gives A, wait 1, B, wait 2, A again.
		Invoke("InvokeNextSignal", signals[index].time);		
		index ++;
		
		if (index >= signals.Length)
			index = 0;
	}
	
	#region ResettableForCheckpoint implementation
	
	public void ResetForCheckpoint ()
	{
		CancelInvoke();
		
		index = 0;
		
		enabled = true;
		
		if (spittingWastePipe)
			spittingWastePipe.ResetAll();
	}
	
	#endregion
}
