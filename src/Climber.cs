/*
 * Moves an enemy along paths by means of a follow object that the body chases and lines up with.
 * On a path, a HOTween tween moves the follow object, and the body lerps toward it while turning
 * perpendicular to the path. MoveTo replaces the tween with direct steering toward a point,
 * optionally carried by a moving platform. When a path tween finishes, PathComplete pools the
 * enemy after an exit, starts a queued path, or stops. After an exit request, a scale curve
 * multiplies the start scale.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections;

public class Climber : Enemy{
	public GameObject ninjaDamageBoxObject;
	public CurveTicker exitScaleMotion;
	public IntroScale introScale;
	private ClimberPath nextPath;
	public Transform followObject;
	public Transform modelFollowObject;
	public Transform model;
	public float nonTweenRotationSpeed = 1f;
	public float pathRotationSpeed = 3f;
	/// <summary>
	/// The fraction of the remaining distance covered each step is fixedDeltaTime times this value.
	/// At a 0.02 step that is 20 percent.
	/// </summary>
	private float followLerpSpeed=10f;
	[HideInInspector]
	public bool invertY;
	[HideInInspector]
	public bool invertX;
	private Vector3 startScale;
	private Tweener pathTweener;
	private bool exitOnPathComplete;
	private Vector3 movingPlatformPreviousPosition;
	private Vector3? nonPathTarget;
	private float nonPathSpeed;
	private float speedOnPlatform;
	private PlatformMover platformMover;
	private PlatformMover previousPlatformMover;
	private bool rotatedToPath;

	void Awake(){
		startScale = transform.localScale;
	}

	public override void WakeUp(){
		base.WakeUp();
		transform.localScale = startScale;
		ninjaDamageBoxObject.SetActive(true);
		// Detaching the follow object lets the tween move it in world space. ResetForPool makes it
		// a child again.
		followObject.parent = null;
		followObject.position = transform.position;
		followObject.rotation = Quaternion.identity;
		exitOnPathComplete = false;
		introScale.Reset();
		GetComponent<Rigidbody2D>().isKinematic=true;
		rotatedToPath = false;
		previousPlatformMover = null;
		exitScaleMotion.ResetMotion();
	}

	void HandlePathFollowing(){
		transform.position=Vector3.Lerp(transform.position,followObject.position,Time.fixedDeltaTime*followLerpSpeed);
		Vector3 normal;
		if (invertY){
			// The normal is the path direction turned 90 degrees: clockwise when invertY is set,
			// counterclockwise otherwise.
			normal = new Vector3(followObject.forward.y,-followObject.forward.x,0f);
		}
		else{
			normal = new Vector3(-followObject.forward.y,followObject.forward.x,0f);
		}
		Quaternion newRotation=Helpers.LookRotation(normal,!invertX);
		// The first step after WakeUp snaps straight to the path rotation, so the body does not
		// swing in from its old angle.
		if (!rotatedToPath) {
			transform.rotation = newRotation;
			rotatedToPath = true;
		}
		else {
			transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, pathRotationSpeed * Time.deltaTime);
		}
	}

	void FixedUpdate(){
		if( Dead ){return;}
		// Path following is skipped while a MoveTo target exists, because HandleMovingWithoutPath
		// then sets the position directly.
		if( nonPathTarget==null ){
			HandlePathFollowing();
		}
		HandleMovingWithoutPath();
		HandlExitScale();
	}

	void HandlExitScale(){
		// Runs only after PrepareForExit, and only until the curve reports Off.
		if (!exitOnPathComplete || exitScaleMotion.Off) { return; }
		exitScaleMotion.Tick();
		transform.localScale=startScale*exitScaleMotion.Value;


	}

	public void MoveTo( Vector3 target, float speed, float rotationSpeed, float platformMoveSpeed, PlatformMover newPlatform=null){

		// Repeated triggers for the platform already ridden are ignored. A call with no platform
		// always replaces the target. previousPlatformMover is cleared only by WakeUp.
		if (previousPlatformMover && newPlatform == previousPlatformMover) { return; }
		speedOnPlatform = platformMoveSpeed;
		nonTweenRotationSpeed = rotationSpeed;
		nonPathTarget=target;
		nonPathSpeed=speed;
		// Stopping the tween hands the follow object over to HandleMovingWithoutPath.
		KillPathTweener();
		platformMover = newPlatform;
		if (platformMover ) {
			movingPlatformPreviousPosition = platformMover.transform.position;
			previousPlatformMover = platformMover;
		}
	}

	void HandleMovingWithoutPath(){
		if (nonPathTarget==null) { return; }
		Vector3 newDirection=(nonPathTarget.Value-followObject.position).normalized;
		Vector3 translation=newDirection*nonPathSpeed*Time.fixedDeltaTime;
		followObject.position+=translation;
		// Points the right axis along the direction of travel, turns it a quarter turn (the sign
		// comes from invertY), then rebuilds the rotation from that axis with
		// Helpers.LookRotation.
		followObject.right=newDirection;
		int invert = (invertY ? -1 : 1);
		followObject.Rotate((invert*90f)*Vector3.forward);
		followObject.rotation=Helpers.LookRotation(followObject.right,!invertX);
		transform.rotation=Quaternion.Lerp(transform.rotation,followObject.rotation,nonTweenRotationSpeed*Time.fixedDeltaTime);
		if (platformMover ){
			// Adds the platform's movement since the last step, scaled by speedOnPlatform. A value
			// of 1 carries the climber exactly with the platform; 0.5 carries it half as far.
			Vector3 difference=platformMover.transform.position-movingPlatformPreviousPosition;
			followObject.position+=difference*speedOnPlatform;
			movingPlatformPreviousPosition=platformMover.transform.position;
		}
		transform.position=followObject.position;
	}

	public void SetInverts(bool x,bool y){
		followObject.rotation=Quaternion.identity;
		invertX=x;
		invertY=y;
	}

	public void Embark(ClimberPath path){
		nonPathTarget=null;
		// Clearing nonPathTarget above returns FixedUpdate to path following. OnStepComplete calls
		// PathComplete when this tween finishes.
		pathTweener=HOTween.To(followObject,path.time,new TweenParms().Prop("position",new PlugVector3Path(path.PathPoints,path.moveCurve,false, path.pathType).OrientToPath()).Ease(EaseType.AnimationCurve).OnStepComplete(PathComplete));
		HOTween.showPathGizmos = true;
	}

	protected override void Die (float delay){
		base.Die(delay);
		KillPathTweener();
		ninjaDamageBoxObject.SetActive(false);
	}

	/// <summary>
	/// Exit takes priority over a queued path, and a queued path is used only once. With neither, the
	/// finished tweener is dropped, so a later SetNextPath starts at once.
	/// </summary>
	void PathComplete(){
		if (exitOnPathComplete){
			ResetForPool();
		}
		else if( nextPath ){
			Embark(nextPath);
			nextPath=null;
		}
		else{
			KillPathTweener();
		}
	}

	public override void ResetForPool(){
		base.ResetForPool();
		// Parents the follow object back to the body so it moves with the pooled object.
		followObject.parent=transform;
		KillPathTweener();
	}

	public void KillPathTweener(){
		if( pathTweener != null ){
			pathTweener.Kill();
			pathTweener=null;
		}
	}

	public void PrepareForExit(){
		exitOnPathComplete=true;
	}

	public void SetNextPath( ClimberPath climberPath ){
		nextPath=climberPath;
		// After MoveTo or a finished path the tweener is null, so the path starts at once.
		// Otherwise it waits for PathComplete.
		if( pathTweener == null ){
			Embark( nextPath );
		}
	}

	/// <summary>
	/// Stops the platform from carrying the climber but keeps previousPlatformMover, so MoveTo
	/// still ignores that platform until WakeUp.
	/// </summary>
	public void ExitMovingPlatform() {
		platformMover = null;
	}

	void OnDrawGizmos() {
		if( nonPathTarget==null ){ return; }
		Gizmos.DrawLine(transform.position,nonPathTarget.Value);
	}
}
