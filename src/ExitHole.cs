using UnityEngine;

/// <summary>
/// Scales a hole along a curve; in challenge mode it then plays the game-over curve and shows the
/// death screen.
/// </summary>
public class ExitHole : MonoBehaviour {
	
	
	public CurveTicker motion;
	
	/// <summary>
	/// Holds the first seen x scale, which is reused as the base for all axes on every reset.
	/// </summary>
	private float? localXScale=null;
	
	private bool challengeGameOverOn=false;
	
	private bool deathScreenShown=false;
	
	private DeathScreen deathScreen;
	
	private Vector3 previousChallengeScale;
	
	void Awake(){
		deathScreen=Camera.main.GetComponent<DeathScreen>();
		Reset();
	}
	
	
	
	void FixedUpdate () {
		
		if(challengeGameOverOn){
			HandleChallengeGameOver();
			return;
		}
		
		// scale according to animation
		
		SetScale(motion);
		
		motion.Tick();
		
		// A curve played backward ends when its time returns to zero, which may happen before Off
		// is reported.
		if(motion.Off || (motion.MotionDirection == CurveTicker.Direction.backward && motion.MotionTime==0)){
			
			// if challenge mode is on, delay time reset through the game over sequence
			if(deathScreen && deathScreen.ChallengeModeOn){
				SpriteRenderer renderer = GetComponent<SpriteRenderer>();
				// Raised 300 sorting orders so the hole and its children draw over the game-over
				// screen.
				renderer.sortingOrder+=300;
				
				foreach(Transform child in transform){
					SpriteRenderer childRenderer = child.GetComponent<SpriteRenderer>();
					childRenderer.sortingOrder+=300;
					
				}
				
				previousChallengeScale=transform.localScale;
				challengeGameOverOn=true;
			
			// if challenge mode isn't on, reset time
			} else {
				enabled=false;
				
			}
			
			// if hole is heading to off state, turn it off.
			if(motion.MotionDirection == CurveTicker.Direction.backward){
				motion.FlipDirection();
				gameObject.SetActive(false);
			}
		}
		
	}
	
	void HandleChallengeGameOver(){
		
		// Watches the game-over scale grow: its first increase shows the death screen once, and
		// this ends when that curve reports Off.
		SetScale(deathScreen.challengeGameOverMotion);
		
		if(!deathScreenShown){
			// first frame when game over scale lets player know to look away is what it taks to show death screen
			if(previousChallengeScale.magnitude<transform.localScale.magnitude){
				deathScreenShown=true;
				deathScreen.ActivateInstantly();
			}
			
		}
		
		previousChallengeScale=transform.localScale;
		
		if(deathScreen.challengeGameOverMotion.Off){
			enabled=false;				// when game over is off, challenge time zeroing is done
		}
		deathScreen.challengeGameOverMotion.Tick();
		
	}
	
	public void SetScale(CurveTicker scaleMotion){
		// The hole is always scaled the same on every axis from the stored x scale, e.g. 2 x 0.5
		// gives (1,1,1).
		transform.localScale = Vector3.one*localXScale.Value*scaleMotion.Value;
	}
	
	public void Reset(){
		// Only the first call records the base scale, so later resets never pick up a curve-scaled
		// value.
		if(localXScale==null)localXScale=transform.localScale.x;
		motion.ResetMotion();
		SetScale(motion);
		enabled=true;
	}
	
	public void FlipAndReset(){
		motion.FlipDirection();
		Reset();
	}
	
	public bool Ready{
		get{
			return motion.Off;
		}
	}
	
}
