/*
 * After the first trigger entry, moves the target along this object's up axis by a curve value
 * each physics step, then destroys itself and fades out its spawned gate sound when the curve
 * ends.
 */
using UnityEngine;

public class GateOpener : MonoBehaviour
{
	public Transform gateSound;
	public float soundFadeSpeed;
    public Transform target;
	public CurveTicker motion;

	private bool activated; 
	private Vector3 targetStartPosition;	
	private Transform gateSoundPlaying;
	
	/*** Monobehaviour Messages ***/	

	void FixedUpdate ()
	{
		if (!activated)
			return;
		
        target.position = targetStartPosition + motion.Value * transform.up;		
		motion.Tick();
		
		if (motion.Off) 
		{
			// Destroy is deferred to the end of the frame, so the fade setup below still runs.
			Destroy(gameObject);
			
			if (gateSoundPlaying)
			{
				AudioFadeOut fader = gateSoundPlaying.gameObject.AddComponent<AudioFadeOut>();
				fader.fadeSpeed = soundFadeSpeed; 
			}
		}
	}

	void OnTriggerEnter2D (Collider2D other) 
	{
		if (activated)
			return;
        
		activated = true;
		targetStartPosition = target.position;
		
		if (gateSound)
			gateSoundPlaying = Instantiate(gateSound, transform.position, transform.rotation) as Transform;
	}
}
