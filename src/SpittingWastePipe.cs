/*
 * Three-state pipe: a stop cancels a pending start or stops the wastefall, a start from off shakes
 * the pipe and turns waste on after the delay, and ResetAll cancels timers and returns to the on
 * state.
 */
using UnityEngine;

public class SpittingWastePipe : MonoBehaviour 
{
	public float delay;
	
	public Wastefall wastefall;
	public Animator pipeAnimator;
	
	private Mode mode = Mode.wasteOn;
	
	#region Signals
	
	[Signal]
	void StopWaste()
	{
		if (mode == Mode.shaking)
		{
			pipeAnimator.SetTrigger("Stop Shake");
			mode = Mode.wasteOff;
			// Cancels the pending WasteOn, so a stop during shaking keeps waste off.
			CancelInvoke();
		}
		else if (mode == Mode.wasteOn)
		{
			wastefall.SendMessage("StopWasteFall");
			mode = Mode.wasteOff;
		}
	}
	
	
	[Signal]
	void StartWasteWithDelay()
	{
		if (mode != Mode.wasteOff) 
			return;
		
		pipeAnimator.SetTrigger("Shake");
		CancelInvoke();
		Invoke("WasteOn", delay);
		mode = Mode.shaking;
	}
	
	#endregion
	
	/*** Private Methods ***/
	
	void WasteOn()
	{
		mode = Mode.wasteOn;
		wastefall.SendMessage("StartWasteFall");
	}
	
	
	public void ResetAll()
	{
		CancelInvoke();
		wastefall.StopInvokes();
		mode = Mode.wasteOn;
	}
	
	enum Mode
	{
		shaking,
		wasteOn,
		wasteOff
	}
}
