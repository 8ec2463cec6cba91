/*
 * Hands camera following and player input between this object and the Ninja: Activate makes the
 * camera follow this transform and turns input off, while Deactivate returns both to the Ninja.
 */
using UnityEngine;

public class CameraDrive : MonoBehaviour 
{
	public bool warpToStartPosition = true;
	
	private CameraFollow cameraFollow;
	private InputManager inputManager;
	private Ninja ninja;
	
	void Start () 
	{
		inputManager = Camera.main.GetComponent<InputManager>();
		cameraFollow = Camera.main.GetComponent<CameraFollow>();
		
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		
		Activate ();
	}

	public void Activate()
	{
		if (warpToStartPosition) 
			cameraFollow.transform.position = new Vector3(transform.position.x, transform.position.y+cameraFollow.yOffset, cameraFollow.transform.position.z);
		
		cameraFollow.ChangeTarget (transform, true);
		inputManager.InputOff ();
	}
	
	public void Deactivate ()
	{
		// With no Ninja, there is nothing to hand control back to, so camera and input stay as
		// they are.
		if (!ninja) return;
		
		cameraFollow.ChangeTarget (ninja.transform, false);
		inputManager.InputOn ();
	}
}
