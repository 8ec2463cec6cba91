/*
 * Makes a laughing figure rise and fall by following a curve. On each physics step it scales and
 * raises the figure from its starting pose by the curve value, then advances the curve. GoUp shows
 * the figure and starts the curve at its first key. GoDown reverses the curve from its last key,
 * and FixedUpdate hides the figure once the curve ends.
 */
using UnityEngine;
using System.Collections;

public class BobcatGarriza : Enemy{
	public float scaleFactor= 0.3f;
	public CurveTicker motion;
	private Vector3 startPosition;
	private bool goingDown;
	private Vector3 startScale;
	private bool firstTime=true;

	public override void Start(){
		base.Start();
		startPosition = transform.localPosition;
		startScale = transform.localScale;
	}

	void FixedUpdate(){
		animator.SetBool("Laughing",true);
		// A curve value of 0 keeps the start pose. A value of 1 with scaleFactor 0.3 adds 0.3 to
		// each scale axis and one unit of height.
		transform.localScale=startScale+motion.Value*Vector3.one*scaleFactor;
		transform.localPosition=startPosition+motion.Value*Vector3.up;
		motion.Tick();
		if(goingDown && motion.Off){
			gameObject.SetActive(false);
		}
	}

	public void GoUp(){
		goingDown=false;
		gameObject.SetActive(true);
		motion.ResetMotion();
		motion.SetTime(motion.curve.keys[0].time);
		// Every GoUp after the first flips the direction back, which cancels the flip from GoDown
		// when the two calls alternate.
		if(firstTime){
			firstTime=false;
		}
		else{
			motion.FlipDirection();
		}
	}

	public void GoDown(){

		goingDown=true;
		motion.FlipDirection();
		motion.SetTime(motion.curve.keys[motion.curve.keys.Length-1].time);
	}
}
