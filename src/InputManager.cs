/*
 * Turns each frame's input into Ninja movement and attacks. A new click is raycast into the world:
 * hitting a PauseButton opens the menu, and hitting an Enemy starts an aimed attack. Otherwise,
 * the horizontal axis or the side of a held mouse moves the Ninja. After NinjaDeath, a click opens
 * the death screen instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class InputManager : MonoBehaviour {
	public AimSwords aimSwords;
	public Transform aimPrefab;
	public LayerMask rayCastLayer;
	protected Ninja ninja;

	/// <summary>
	/// Set when the camera renders into a texture, so that mouse coordinates can be rescaled to the
	/// texture's pixels.
	/// </summary>
	private Vector2? renderTextureSize = null;

	private bool ninjaDead;

	private int latestTouch;

	public bool inputOn = true;

	void Start () {
		ninja = FindObjectOfType<Ninja>();
		if (transform.GetComponent<Camera>().targetTexture) {
			renderTextureSize = new Vector2(transform.GetComponent<Camera>().targetTexture.width,transform.GetComponent<Camera>().targetTexture.height);
		}
	}

	private static float minDistanceForMove = 0.1f;

    public Vector3 MousePosition {
		get {
			if (renderTextureSize == null) {
				return Input.mousePosition;
			}
			else {
				float x,y;
				// For example, a screen width of 1920, a texture width of 480 and a mouse x of 960
				// give 240.
				x = (Input.mousePosition.x / Screen.width) * renderTextureSize.Value.x;
				y = (Input.mousePosition.y / Screen.height) * renderTextureSize.Value.y;
				return new Vector3(x,y,Input.mousePosition.z);
			}
		}
    }

	void Update () {
		if (ninjaDead) {
			HandleDeathInput ();
			return;
		}
		if (!ninja || inputOn == false) {return;}
		if (ninja.Attacking) {return;}

		HandlePCInput ();
	}

	void HandleTouchInput() {
		if (Input.touchCount < 1) {
			latestTouch = -1;
			ninja.StopMoving ();
			return;
		}
		var touch = Input.touches[0];
		// The most recently begun finger wins; if no touch matches latestTouch, the first touch is
		// used.
		for (int i = 0; i < Input.touches.Length;i++) {
			Touch newTouch = Input.touches[i];
			if (newTouch.phase == TouchPhase.Began) {
				latestTouch = newTouch.fingerId;
			}
			if (newTouch.fingerId == latestTouch) {
				touch = newTouch;
			}
		}

		if (touch.phase == TouchPhase.Began) {
			HandleBegunInput(touch.position);
		} else {
			// A held touch moves toward its half of the screen, and the exact midpoint counts as
			// right.
			ninja.Move ((touch.position.x >= Screen.width * 0.5f) ? 1 : -1);
		}
	}

	void InputReadForFirstTime() {
		Manager.GameManager.StartGame ();
	}

	void HandlePCInput() {
		if (Input.GetMouseButtonDown(0)) {
			if (HandleBegunInput(MousePosition)) {
				return;
			}
		} else if (Input.GetAxis("Horizontal") != 0) {
			int direction = (Input.GetAxis("Horizontal") > 0) ? 1 : -1;
			ninja.Move(direction);
		}
		else if (Input.GetMouseButton (0)) {
			ninja.Move ((Input.mousePosition.x >= Screen.width * 0.5f) ? 1 : -1);
		} else {
			ninja.StopMoving ();
		}
	}

	protected virtual bool HandleBegunInput(Vector3 inputHitPoint) {
        // A zero-direction ray only finds colliders on rayCastLayer that lie under the input's
        // world point.
        RaycastHit2D hit = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint(inputHitPoint), Vector2.zero,100,rayCastLayer);
		if (hit) {
			PauseButton button = hit.transform.GetComponent<PauseButton>();
			if (button) {
				button.ActivateInGameMenu();
				return true;
			}

			Enemy enemy = hit.transform.GetComponent<Enemy>();
			if (enemy && !ninja.AttackInProgress) {
				aimSwords.Activate(enemy.AttackTarget);
				ninja.Attack(enemy);
			}
		}
		// Returns true only when the pause button handled the input.
		return false;
	}

	void HandleDeathInput() {
		if (Input.GetMouseButtonDown(0)) {
			// Any click clears the flag, so only the first click after death reaches this handler.
			ninjaDead = false;
			DeathScreen screen = Camera.main.GetComponent<DeathScreen>();
			// In challenge mode the death screen is not shown by this tap; a story level has none.
			if (screen && !screen.ChallengeModeOn) {
				screen.ActivateInstantly();
			}
		}
	}

	bool NinjaFarEnoughFromHit(float hitX) {
		return Mathf.Abs(hitX - ninja.transform.position.x) >= minDistanceForMove;
	}

	public void NinjaDeath()
	{
		ninjaDead = true;
	}

	public void InputOff()
	{
		inputOn = false;
	}

	public void InputOn()
	{
		inputOn = true;
	}

	public void ResetInput()
	{
		inputOn = true;
		ninjaDead = false;
	}

	public void NinjaDeadOff()
	{
		ninjaDead = false;
	}

}
