/*
 * Runs the end-of-level sequence when a Ninja enters this trigger. It stops the vortex sound and
 * the level music, mutes level sounds, turns off player input, switches the camera to its exit
 * mode, activates the exit screen and tells the pause button the level is over. It then freezes
 * the ninja in god mode, attaches the exit hole to him and starts the door, gate glow and vortex
 * effects. Activating the exit hole marks the level finished. From then on, each physics step
 * walks the grounded ninja toward the stand spot.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	
	public GameObject newBestTime;
	
	public GameObject largeSpiritFound;
	
	public string vortexSoundStart;
	public string vortexSoundStop;
	public string exitFanfareSound="Exit";
	
	public Transform nextLevelPrefab;
	public Transform tryAgainPrefab;
	public Transform shurikenPrefab;
	
	public float ninjaMoveThreshold=0.1f;	// How close ninja should walk to the ninja stand spot
	
	public float cameraSpeed;
	
	public ExitHole exitHole;
	
	private Timer itemTimer;
	
	private Timer buttonTimer;
	
	private Ninja ninja;
	
	public ExitScreen exitScreen;
	
	public Transform ninjaStandSpot;

	public AlphaFadeIn whiteDoorFade;
	public AlphaFadeIn blackDoorFade;
	public AlphaFadeIn[] gateGlowFades;
	
	public ParticleSystem sparkles;
	
	public Scaler vortexScale;
	
	
	/// <summary>
	/// True once the exit hole object is active. If ExitHole later deactivates its own object, this
	/// turns false again and the walk in FixedUpdate stops.
	/// </summary>
	public bool LevelFinished{
		get{
			return exitHole.gameObject.activeSelf;
		}
	}
	
	void Start(){
		SoundManager.PlayParentedSound(vortexSoundStart, gameObject);
	}
	
	
	void OnTriggerEnter2D(Collider2D other){
		// Only the hero opens the exit; his detectors and other bodies pass by.
		if(!other.GetComponent<Ninja>())return;
		
		// Disabling the collider keeps a second contact from replaying the whole sequence.
		GetComponent<Collider2D>().enabled=false;
		SoundManager.PlayParentedSound(vortexSoundStop, gameObject);
		
		GameObject song = GameObject.FindGameObjectWithTag("Song");
		if(song){
			LevelSong levelSong = song.GetComponent<LevelSong>();
			if(levelSong){
				levelSong.StopMusic();
			}
		}
		
		SoundManager.MuteLevelSounds();
		
		// Stored so that MoveNinja can steer him on later physics steps.
		ninja = other.GetComponent<Ninja>();
		
		exitHole.gameObject.SetActive(true);
		
		SoundManager.PlayParentedSound(exitFanfareSound,gameObject);
		Camera.main.GetComponent<InputManager>().enabled=false;
		CameraFollow camera =Camera.main.GetComponent<CameraFollow>();
		if(camera)camera.ActivateExitCamera();
		
		exitScreen.Activate();
		
		GameObject.FindGameObjectWithTag("Pause Button").GetComponent<PauseButton>().LevelFinished();
		
		// Freeze Ninja
		ninja.godMode=true;
		ninja.StopMoving();
		
		// Parenting the hole to the ninja and placing it on him makes it follow him while he walks
		// to the stand spot.
		exitHole.transform.parent=ninja.transform;
		exitHole.transform.position=ninja.transform.position;
		
		whiteDoorFade.enabled=true;
		
		blackDoorFade.gameObject.SetActive(true);
		
		for(int i=0; i<gateGlowFades.Length; i++){
			gateGlowFades[i].enabled=true;
		}
		
		
		
		if(sparkles)sparkles.enableEmission=false;
		vortexScale.enabled=true;
		
	}
	
	void FixedUpdate(){
		
		if(!LevelFinished)return;
		
		MoveNinja();
		
	}
	
	void MoveNinja(){
		// The walk only proceeds while he is grounded, so an airborne ninja lands first.
		if(!ninja.Grounded)return;
		
		
		float ninjaDistance=Mathf.Abs(ninja.transform.position.x-ninjaStandSpot.position.x);
		// Only horizontal distance counts. With the default threshold of 0.1, a gap of 0.3 keeps
		// him moving and a gap of 0.05 stops him.
		if(ninjaDistance>=ninjaMoveThreshold){
			ninja.MoveTowards(ninjaStandSpot.position);
		} else {
			ninja.StopMoving();
		}
		
		
		
		
	}
}
