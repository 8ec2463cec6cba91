using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the bar part of the remaining space by a ratio, then fires star triggers if that star was
/// earned.
/// </summary>
public class ExitSymbolProgressBar : MonoBehaviour {
	
	public enum ItemType{score, time}
	
	public Image progressBarImage;
	
	public float animationTime=0.5f;
	
	public CurveTicker motion;
	
	public float noStarMargin=0.90f;	// if no star is earned, progress bar fill cannot be fuller than this margin
	
	public ItemType itemType;
	
	public Animator[] animators;
	
	public string starTrigger="Star";
	
	private float startFillAmount;
	private float distance;
	
	private bool starEarned=false;
	

	public void Activate(){
		enabled=true;
		// The fill always takes animationTime seconds, e.g. 0.5 s gives a timeScale of 2.
		motion.timeScale=1.0f/animationTime;

		ScoreManager scoreManager = Camera.main.GetComponent<ScoreManager>();

		// what the progress bar will end on.
		float target=(itemType==ItemType.score)?(float)scoreManager.CollectedKarma : scoreManager.requiredTime;
		float current=(itemType==ItemType.score)?(float)scoreManager.requiredSpirits : scoreManager.CurrentTime;
		
		startFillAmount=progressBarImage.fillAmount;
		float remainingSpace=1-startFillAmount;
		
		// The ratio is karma over required spirits for score, and required time over time taken
		// for time, capped at 1. e.g. start 0.2, ratio 0.5 gives 0.6.
		float fillTarget=Mathf.Min(1,target/current)*remainingSpace + startFillAmount;
		
		// should we show a star animation?	
		starEarned=(itemType==ItemType.score)? scoreManager.SufficientSpirits : scoreManager.SufficientTime;
		
		// if star was not earned, prevent filling to max
		if(!starEarned)fillTarget=Mathf.Min(fillTarget, noStarMargin);
		
		distance=Mathf.Abs(fillTarget-startFillAmount);
		
	}
	
	void FixedUpdate () {
		
		motion.Tick();
		
		progressBarImage.fillAmount= startFillAmount + motion.Value*distance;
		
		if(motion.Off){
			enabled=false;
			
			if(starEarned){
				for(int i =0; i<animators.Length; i++){
					animators[i].SetTrigger(starTrigger);
				}
			}
			
		}
	}
	
}
