/*
 * Computes a karma reward from the level's time and collected karma, saves it to the total at
 * start, and counts the displayed number up to it over animationTime.
 */
using UnityEngine;

public class GrantedKarmaText : MonoBehaviour {
	
	public float animationTime;
	private float animationSpeed;
	
	private ScoreManager scoreManager;
	private TextMesh textMesh;
	private TextMesh totalKarmaText;
	
	private float grantedKarma;
	
	private float maxKarma;
	
	public string appearSound="Score Hit Sound";
	public string tickSound="Score Karma Tick Sound";
	
	void Start(){
		scoreManager= Camera.main.GetComponent<ScoreManager>();
		textMesh=GetComponent<TextMesh>();
		
		// The base is 1000 minus 10 per second, never below 100: 30 s gives 700, 95 s gives 100.
		// Collected karma above 10 multiplies it by a tenth of that karma, so 20 karma doubles it.
		maxKarma = 1000- Mathf.Min(scoreManager.CurrentTime*10,900);
		maxKarma*=Mathf.Max(1, scoreManager.CollectedKarma*0.1f);
		
		animationSpeed=maxKarma/animationTime;
		
		DataManager.AddKarma((int)maxKarma);
		
		SoundManager.PlayParentedSound(appearSound, gameObject);
		
		
		
		
	}

	void FixedUpdate () {
		// Once the shown value equals the reward, the ticking and updates stop.
		if(grantedKarma==maxKarma)return;
		SoundManager.PlaySound(tickSound);
		grantedKarma = Helpers.AnimateScoreNumber(grantedKarma, animationSpeed, maxKarma);
		textMesh.text=((int)grantedKarma).ToString();

	}
}
