/*
 * Runs a two-state lever that fires firstActivation and secondActivation on alternate uses. A
 * trigger entry counts only if it comes from the side the lever is currently waiting for, unless
 * upwardsLever is set. Entries within centerRadius of the pivot are ignored. Start must run before
 * ResetForCheckpoint, because it fetches the parent's animator.
 */
using UnityEngine;

public class Lever : MonoBehaviour, ResettableForCheckpoint {

    public string useSound;
    public string firstActivationSound;
    public string secondActivationSound;

	public Signal[] firstActivation;
	public Signal[] secondActivation;

	public float centerRadius = 0.5f;

	bool activativatingLeft = true;
    public bool oneUseOnly;
    public bool upwardsLever;

    Animator animator;
    bool flipped;

    public bool blocked;

    bool initialized = false;

    public bool ActivatingLeft
    {
        get { return activativatingLeft; }
    }

    public bool Flipped
    {
        get { return flipped; }
    }

    void Start()
    {
        animator = transform.parent.GetComponent<Animator>();
        animator.SetBool("Left", true);

        if (transform.right.x < 0)
        {
            flipped = true;
        }

        initialized = true;
    }

	void OnTriggerEnter2D(Collider2D other)
	{
		// For example, with the default radius of 0.5, a collider centred 0.4 from the pivot is
		// ignored.
		if(Vector3.Distance(other.transform.position, transform.position) <= centerRadius)
            return;
		
		bool onLeftSide = OtherOnLeftSide(other.transform);
		
		bool cond1 =  onLeftSide && activativatingLeft;
		bool cond2 = !onLeftSide && !activativatingLeft;
		
		if(upwardsLever || cond1 || cond2)
			Activate();
	}

	bool OtherOnLeftSide(Transform other)
	{
        // A lever whose right axis points along negative x swaps which side counts as left.
        if (flipped)
        {
            return transform.position.x < other.position.x;
        }
        else
        {
            return transform.position.x > other.position.x;
        }
	}

	void Activate()
	{
        // The collider is turned off before the blocked check, so a blocked one-use lever also
        // stops responding until a checkpoint reset.
        if (oneUseOnly)
        {
			// Avoid to trigger the signals more than once until everything is setup
			GetComponent<Collider2D>().enabled = false;
        }

        if (blocked)
            return;

		animator.SetBool("Left", !activativatingLeft);

		Signal[] executableSignals =  activativatingLeft ? firstActivation : secondActivation;

		foreach(Signal signal in executableSignals) {
			signal.Invoke();
		}

		activativatingLeft = !activativatingLeft;

        PlaySound();

        InfiniteDataManager.ReportLeverUse();
	}

    void PlaySound()
    {
        SoundManager.PlayParentedSound(useSound, gameObject);

        // This runs after the state has toggled, so the first use plays secondActivationSound and
        // the second plays firstActivationSound.
        if (activativatingLeft)
        {
            SoundManager.PlayParentedSound(firstActivationSound, gameObject);
        }
        else if (!activativatingLeft)
        {
            SoundManager.PlayParentedSound(secondActivationSound, gameObject);
        }
    }

    public void ResetForCheckpoint()
    {
        if (!initialized)
            return;

        this.enabled = true;
        activativatingLeft = true;
        GetComponent<Collider2D>().enabled = true;

        // The animator is set back to "Left" 0.2 s later, not right away.
        Invoke("ResetAnimator", 0.2f);
    }

    void ResetAnimator()
    {
        animator.SetBool("Left", true);
    }

    public void SetBlock(bool value)
    {
        blocked = value;
    }
}
