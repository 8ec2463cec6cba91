/*
 * Counts a UI number up from zero to the ScoreManager's collected karma, playing the tick sound
 * every physics step until it gets there.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {
	
	public float animationTime;
	private float animationSpeed;
	
	private ScoreManager scoreManager;
	public UnityEngine.UI.Text text;
	
	private float spiritCount;
	
	public string appearSound="Score Hit Sound";
	public string tickSound="Score Combo Tick Sound";
	
	public void Activate(){
		scoreManager= Camera.main.GetComponent<ScoreManager>();
		
		float inc = scoreManager.CollectedKarma;
		// The speed makes the count reach the total in about animationTime: 50 karma over 2 s
		// counts 25 per second.
		animationSpeed = inc/animationTime;
		
		SoundManager.PlayParentedSound(appearSound, gameObject);
		
		enabled=true;
	}
	
	void FixedUpdate(){
		SoundManager.PlayParentedSound(tickSound, gameObject);
		spiritCount=Helpers.AnimateScoreNumber(spiritCount, animationSpeed, scoreManager.CollectedKarma);
		text.text=((int)spiritCount).ToString();
		
		// Reaching the exact total disables the component, which ends the ticking.
		if(spiritCount==scoreManager.CollectedKarma)enabled=false;
		
	}
}
