/*
 * Lets the player pick up a key that trails the player's key position, then steers its physical
 * body into a gate lock and opens the gate. A ninja entering the trigger calls Activate, which
 * claims the single carried-key slot; StartGateApproach then switches FixedUpdate to a two-phase
 * move: reach a point outside the lock, then push to a point inside it and Disappear. Drop and
 * ResetForCheckpoint put the key back under its physical body, and the reset restores every
 * recorded pose, layer and physics state.
 */
using UnityEngine;

public class Key : MonoBehaviour, ResettableForCheckpoint
{
	public string pickUpSound;
	public SpriteRenderer keySprite;
	public string hitGateLayer;
	public string physicalLayer;

	public Transform physicalKey;
	public HingeJoint2D hingeJoint2D;

	/// <summary>
	/// Speeds act as Lerp factors times the fixed step, the share of the remaining gap closed per
	/// step: 5 with a 0.02 step closes 10%, and 50 or more snaps because Lerp clamps at 1.
	/// </summary>
	public float followSpeed;
	public float gateApproachSpeed;
	/// <summary>
	/// Arrival threshold for both the outside approach and the push into the lock.
	/// </summary>
	public float gateOpenDistance;
	public float keyRotationSpeed;

	public float gateApproachXOffset;
	public float penetrationDepth;
	public float penetrationSpeed;

	public float penetrationYOffset;
	
	public ParticleSystem keyParticles;
	
	private Ninja ninja;
	private Transform ninjaTarget;
	private KeyGate targetGate;

	private int physicalKeyStartLayer;

	private int startLayer;

	private Vector3 startLocalPos;

	/// <summary>
	/// Direction from the lock toward the approach side; flipped when the gate asks for the key to
	/// be mirrored.
	/// </summary>
	private Vector3 lockApproachOffset;
	private Vector3 physicalKeyLocalStartPos;

	private Quaternion keySpriteStartRotation;
	private Quaternion particlesStartRotation;
	private Quaternion startLocalRotation;
	private Quaternion physicalKeyStartRotation;
	private Vector3 physicalKeyStartScale;

	/// <summary>
	/// Set once the approach point is reached; from then on only the push into the lock runs.
	/// </summary>
	private bool penetrateLock;
	private Transform physicalKeyParent;

	/// <summary>
	/// Shared by all keys, so at most one key is carried; Awake clears it and pickups are refused
	/// while it is set.
	/// </summary>
	private static Key carriedKey;

	private bool ninjaWasFacingRight = true;
	
	public static Key CarriedKey
	{
		get 
		{
			return carriedKey;
		}
	}
	

	/*** MonoBehaviour Messages ***/
	

	void Awake ()
	{				
		PrepareKey();
	}

	void PrepareKey()
	{
		// Treats the current parent as the physical key and records its parent and position so
		// ResetForCheckpoint can restore them.
		physicalKeyParent = transform.parent.parent;
		physicalKeyLocalStartPos = transform.parent.localPosition;
		startLocalRotation = transform.localRotation;

		physicalKeyStartRotation = physicalKey.rotation;
		physicalKeyStartScale = physicalKey.localScale;

		physicalKeyStartLayer = physicalKey.gameObject.layer;
		startLayer = gameObject.layer;
		
		startLocalPos = transform.localPosition;
		keySpriteStartRotation = keySprite.transform.localRotation;
		particlesStartRotation = keyParticles.transform.localRotation;

		carriedKey = null;
	}
	
	
	void Start ()
	{	
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
    }

    void FixedUpdate ()
    {
        // Dying while carrying sends the key back to its start.
        if (ninja.Dead && carriedKey == this)
        {
            ResetForCheckpoint();
            return;
        }

        if (targetGate)
        {
            HandleGateApproach();
        }
        else if (ninjaTarget)
        {
            transform.position = Vector3.Lerp(transform.position, ninjaTarget.position, followSpeed * Time.fixedDeltaTime);
            HandleAnimations();
        }
    }

    void HandleAnimations()
	{
		// The sprite and particles are mirrored whenever the ninja's facing differs from the
		// previous step.
		bool ninjaIsFacingRight = ninja.transform.right.x > 0;

		if ((ninjaIsFacingRight && !ninjaWasFacingRight) ||
		    (!ninjaIsFacingRight && ninjaWasFacingRight))
		{
			keySprite.transform.Rotate (Vector3.right * 180f);
			keyParticles.transform.Rotate(Vector3.right * 180f);
		}
		
		ninjaWasFacingRight = ninjaIsFacingRight;
	}
	
	void HandleGateApproach()
	{
		if (penetrateLock)
		{
			HandleLockPenetration();
			return;
		}

		physicalKey.rotation = Quaternion.Lerp(physicalKey.rotation, targetGate.lockPosition.rotation, keyRotationSpeed * Time.fixedDeltaTime);
		
		// With the lock at the origin, right = (1,0), no mirroring, X offset 2 and depth 0.5, this
		// is (-2, y) and the push target is (0.5, y).
		Vector3 lockPosition = targetGate.lockPosition.position + lockApproachOffset * gateApproachXOffset + targetGate.lockPosition.up * penetrationYOffset;

		physicalKey.position = Vector3.Lerp(physicalKey.transform.position, lockPosition, gateApproachSpeed * Time.fixedDeltaTime);
		
		if (Vector3.Distance(physicalKey.position, lockPosition) <= gateOpenDistance)
			penetrateLock = true;
	}
	
	void Disappear()
	{
		targetGate.OpenGate();
		gameObject.SetActive(false);
		physicalKey.gameObject.SetActive(false);
	}
	
	
	void HandleLockPenetration()
	{		
		Vector3 penetrationPosition = targetGate.lockPosition.position - lockApproachOffset * penetrationDepth + targetGate.lockPosition.up * penetrationYOffset;
		
		physicalKey.position = Vector3.Lerp(physicalKey.transform.position, penetrationPosition, penetrationSpeed * Time.fixedDeltaTime);
		
		if (Vector3.Distance(physicalKey.position, penetrationPosition) <= gateOpenDistance)
			Disappear();
	}


    void Activate()
    {
        Ninja ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
        SoundManager.PlayParentedSound(pickUpSound, gameObject);
        carriedKey = this;
        // Disabling the trigger prevents a second pickup while carried.
        GetComponent<Collider2D>().enabled = false;
        ninjaTarget = ninja.keyPosition;
        transform.parent = null;
        hingeJoint2D.enabled = true;
        gameObject.layer = LayerMask.NameToLayer(hitGateLayer);
        physicalKey.GetComponentInChildren<BoxCollider2D>().gameObject.layer = LayerMask.NameToLayer(physicalLayer);
        keyParticles.transform.Rotate(Vector3.right * 180f);
    }
    
	public void StartGateApproach(KeyGate keyGate)
	{		
		targetGate = keyGate;

		carriedKey = null;

		keySprite.transform.localRotation = keySpriteStartRotation;
		keyParticles.transform.localRotation = particlesStartRotation;

		hingeJoint2D.enabled = false;
		// Kinematic, so physics no longer moves the physical key while the approach sets its
		// position directly.
		physicalKey.GetComponent<Rigidbody2D>().isKinematic = true;

		bool invert = targetGate.SetLayers(keySprite);

		lockApproachOffset = -targetGate.lockPosition.right;

		if (invert)
		{
			physicalKey.transform.localScale = new Vector3(-physicalKey.transform.localScale.x,
			                                               physicalKey.transform.localScale.y,
			                                               physicalKey.transform.localScale.z);

			lockApproachOffset *= -1;
		}
	}
	
	
	void OnTriggerEnter2D (Collider2D other)
	{
		Ninja ninja = other.GetComponent<Ninja>();
		
		if (ninja)
		{
			if (CarriedKey)
				return;
			
			if (!ninjaTarget) 
				Activate();
		}
	}
	

	public void Drop()
	{
		physicalKey.GetComponentInChildren<BoxCollider2D>().gameObject.layer = physicalKeyStartLayer;

		gameObject.layer = startLayer;
		ninjaTarget = null;
		hingeJoint2D.enabled = false;

		// Returns this object to its resting spot under the physical key, which keeps its current
		// position.
		transform.parent = physicalKey;
		transform.localPosition = startLocalPos;
	}
	
	
	public void ResetForCheckpoint ()
	{
		if (carriedKey == this)
			carriedKey = null;

		GetComponent<Collider2D>().enabled = true;
		ninjaTarget = null;

		physicalKey.parent = physicalKeyParent;
		physicalKey.localPosition = physicalKeyLocalStartPos;

		// Parented only after the physical key is restored, so startLocalPos is applied relative
		// to its start pose.
		transform.parent = physicalKey;

		physicalKey.rotation = physicalKeyStartRotation;
		physicalKey.localScale = physicalKeyStartScale;

		transform.localPosition = startLocalPos;
		transform.localRotation = startLocalRotation;

		keySprite.transform.localRotation = keySpriteStartRotation;
		keyParticles.transform.localRotation = particlesStartRotation;

		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		GetComponent<Rigidbody2D>().angularVelocity = 0f;

		physicalKey.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		physicalKey.GetComponent<Rigidbody2D>().angularVelocity = 0f;

		hingeJoint2D.enabled = false;

		gameObject.layer = LayerMask.NameToLayer("Hit Player Always");
		physicalKey.GetComponentInChildren<BoxCollider2D>().gameObject.layer = LayerMask.NameToLayer(hitGateLayer);

		physicalKey.GetComponent<Rigidbody2D>().isKinematic = false;

		// Disappear may have deactivated both objects, so they are turned back on.
		transform.parent.gameObject.SetActive(true);
		gameObject.SetActive(true);

		penetrateLock = false;
		targetGate = null;
		
		enabled = true;
	}
}
