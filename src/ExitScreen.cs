/*
 * Drives the end-of-level results screen. Activate detaches the screen to the world origin, writes
 * the required time and spirit targets from the main camera's ScoreManager, and points the canvas
 * at that camera. The parameterless Activate methods each start one element: the progress bars,
 * counting texts, stars or buttons. The star and score methods read the stored scoreManager, so
 * Activate must have run before them. RestartLevel and GoToMap clear parented sounds and show the
 * blocker image before handing off to the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitScreen : MonoBehaviour {

	public Image rayCastBlocker;
	
	public ExitSymbolProgressBar timeProgressBar;
	public ExitSymbolProgressBar scoreProgressBar;
	
	public Animator animator;
	
	public Animator levelStarAnimator;
	public Animator replayAnimator;
	public Animator nextAnimator;
	
	public Animator timeStarAnimator;
	public Animator scoreStarAnimator;
	
	public Animator faceBookButtonAnimator;
	public Animator twitterButtonAnimator;
	
	public Text targetTimeText;
	public Text targetScoreText;
	
	public TimeText timeText;
	public ScoreText scoreText;
	
	public Canvas canvas;

	public CurveTicker cameraMotion;
	
	private float cameraStartY;
	
	private ScoreManager scoreManager;
	
	void Start(){
		animator.SetTrigger("Activate");
	}
	
	public void Activate(){
		
		enabled=true;
		
		// Clearing the parent and resetting position, rotation and scale places the screen at the
		// origin, whatever object held it.
		transform.parent=null;
		transform.position=Vector3.zero;
		transform.rotation=Quaternion.identity;
		transform.localScale=Vector3.one;
		scoreManager= Camera.main.GetComponent<ScoreManager>();
		
		// The target time is formatted by Helpers before it is shown.
		string timeText= Helpers.TimeToString(scoreManager.requiredTime);
		targetTimeText.text=timeText;
		targetScoreText.text=scoreManager.requiredSpirits.ToString();
		
		canvas.worldCamera=Camera.main;
		
		cameraStartY=Camera.main.transform.position.y;
		
	}
	
	public void RestartLevel(){
		SoundManager.ClearParentedSounds();
		// The blocker image is shown before the loading screen takes over.
		rayCastBlocker.gameObject.SetActive(true);
		LoadingScreen.instance.Activate(Application.loadedLevel);
	}
	
	public void GoToMap(){
		SoundManager.ClearParentedSounds();
		rayCastBlocker.gameObject.SetActive(true);
        LoadingScreen.instance.ActivateToMap();
	}
	
	public void ActivateTimeProgressBar(){
		timeProgressBar.Activate();
	}
	
	public void ActivateScoreProgressBar(){
		scoreProgressBar.Activate();
	}
	
	public void ActivateTimeText(){
		timeText.Activate();
	}
	
	public void ActivateScoreText(){
		scoreText.Activate();
	}
	
	public void ActivateTimeStar(){
		// The star trigger fires only when the time target was met; otherwise nothing happens.
		if(scoreManager.SufficientTime){
			timeStarAnimator.SetTrigger("Star");
		}
	}
	
	public void ActivateScoreStar(){
		if(scoreManager.SufficientSpirits){
			scoreStarAnimator.SetTrigger("Star");
		}
	}
	
	public void ActivateGrantScore(){
		// Stars start at one for finishing, and each met target adds one. Meeting both the spirit
		// and time targets grants 3; meeting neither grants 1.
		int stars=1;
		if(scoreManager.SufficientSpirits)stars++;
		if(scoreManager.SufficientTime)stars++;
		
		scoreManager.GrantScore(stars, scoreManager.CurrentTime);
	}
	
	public void ShootLevelStar(){
		levelStarAnimator.SetTrigger("Star");
	}
	
	public void ActivateReplayButton(){
		replayAnimator.gameObject.SetActive(true);
	}
	
	public void ActivateNextButton(){
		nextAnimator.gameObject.SetActive(true);
	}

	public void ActivateFaceBookButton(){
		faceBookButtonAnimator.gameObject.SetActive(true);
	}
	
	public void ActivateTwitterButton(){
		twitterButtonAnimator.gameObject.SetActive(true);
	}
}
