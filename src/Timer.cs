/*
 * Fixed-step countdown: FixedTick returns true when it runs out and rearms; a ready timer fires on
 * its first tick.
 */
using UnityEngine;

public class Timer 
{
	private float maxTime;
	private float timer;
	
	public Timer(float time, bool startReady = true)
	{
		timer = startReady? 0 : time;
		maxTime = time;
	}
	
	public bool FixedTick()
	{
		timer -= Time.fixedDeltaTime;
		if(timer > 0) return false;
		timer = maxTime; 
		return true;
	}
	
	public float CurrentTime
	{
		get { return timer; }
		set { timer = value; }
	}	
	
	public void Reset()
	{
		timer = maxTime;
	}
}
