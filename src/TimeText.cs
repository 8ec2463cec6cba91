/*
 * After Activate, counts a time display up from zero to the ScoreManager's current time and shows
 * it as minutes, then seconds with two decimals. A single StringBuilder is reused to build each
 * step's string.
 */
using UnityEngine;

public class TimeText : MonoBehaviour {
	
	public float animationTime;
	private ScoreManager scoreManager;
	
	public UnityEngine.UI.Text text;
	private float time;
	private float animationSpeed;
	
	private System.Text.StringBuilder timeTextBuilder;
	
	public string appearSound="Score Hit Sound";
	public string tickSound="Score Time Tick Sound";
	
	public void Activate(){
		timeTextBuilder = new System.Text.StringBuilder();
		scoreManager= Camera.main.GetComponent<ScoreManager>();
		// The speed makes the count reach the final time in about animationTime.
		animationSpeed = scoreManager.CurrentTime/animationTime;
		
		SoundManager.PlaySound(appearSound);
		
		enabled=true;
		
	}
	
	void FixedUpdate () {
		SoundManager.PlaySound(tickSound);
		
		time= Helpers.AnimateScoreNumber(time, animationSpeed, scoreManager.CurrentTime);

		text.text=TimeAsText(time);
		
			// Reaching the exact final time disables the component and ends the ticking.
			if(time==scoreManager.CurrentTime)enabled=false;
		
		
		
	}
	
	string TimeAsText(float time){
		// Seconds are rounded to hundredths, so 75.456 becomes 1 minute and 15.46.
		int minutes = (int)(time/60);
		double seconds=time%60;
		double preciseTime = System.Math.Round(seconds*100)*0.01;
		// Seconds that round up to a full minute carry into the minutes.
		if(preciseTime>=60){minutes++;preciseTime-=60;}
		
		
		Helpers.Clear(timeTextBuilder);
		
		timeTextBuilder.Append(minutes.ToString());
		timeTextBuilder.Append(":");
		// Seconds below 10 get a leading zero, giving "1:05" rather than "1:5".
		if(preciseTime<10)timeTextBuilder.Append("0");
		string preTime = preciseTime.ToString("G15");
		timeTextBuilder.Append(preTime);
		
		// G15 drops trailing zeros, so the length shows how many decimals remain. Below 10, "5"
		// gets ".00" and "5.5" gets "0", giving "05.50". From 10 up, "15" and "15.5" are padded
		// the same way.
		if(preciseTime<10){
			if(preTime.Length==1){
				timeTextBuilder.Append(".00");
			} else if(preTime.Length==3){
				timeTextBuilder.Append("0");
			}
			
		} else {
			if(preTime.Length==2){
				timeTextBuilder.Append(".00");
			} else if(preTime.Length==4){
				timeTextBuilder.Append("0");
			}
		}
		
		
		
		return timeTextBuilder.ToString();
		
	}
}
