using UnityEngine;

public class BestTime : ExitScreenItem {
	
	
	
	protected override void BecomeVisible ()
	{
		
		// only appears if a new best time was earned
		ScoreManager scoreManager= Camera.main.GetComponent<ScoreManager>();
		// The base call is skipped, so the item stays hidden.
		if(scoreManager.NewBestTime)base.BecomeVisible();
		
	}
}
