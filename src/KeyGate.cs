/*
 * Handles a key-locked gate. When the ninja enters the gate's trigger while Key.CarriedKey is set,
 * the key is given this gate through StartGateApproach. OpenGate plays the sound, splits the lock
 * apart, opens both platform movers, turns off both colliders, fires the open signals and reports
 * the use. SetLayers orders the two lock pieces around a key sprite. ResetForCheckpoint restores
 * the pieces and colliders, but not the platform movers.
 */
using UnityEngine;

public class KeyGate : MonoBehaviour, ResettableForCheckpoint {

    public string openSound;
    public SpriteRenderer lockPiece1;
    public SpriteRenderer lockPiece2;
    public PlatformMover platformMoverTop;
    public PlatformMover platformMoverBottom;
    public Transform lockPosition;
    public SplitToPieces splitToPieces;
    public Signal[] openSignals;
    public Collider2D centerCollider;

    public void OpenGate()
    {
        SoundManager.PlayParentedSound(openSound, gameObject);

        splitToPieces.Activate(0f);
        platformMoverTop.ActivateOpen();
        platformMoverBottom.ActivateOpen();
  
        centerCollider.enabled = false;
        // Turning off the gate's own collider stops further OnTriggerEnter2D calls, so no second
        // approach can start; ResetForCheckpoint turns both colliders back on.
        GetComponent<Collider2D>().enabled = false;

        for (int i=0; i<openSignals.Length; i++)
        {
            openSignals[i].Invoke();
        }

        InfiniteDataManager.ReportKeyGateUse();
    }

    public bool SetLayers(SpriteRenderer key)
    {
        SpriteRenderer behindKey = lockPiece1;
        SpriteRenderer aheadOfKey = lockPiece2;

        float distLock1 = Vector3.Distance(key.transform.position, lockPiece1.transform.position);
        float distLock2 = Vector3.Distance(key.transform.position, lockPiece2.transform.position);

        // The lock piece nearer the key is drawn behind it. For example, distances 3 and 1 give
        // flipped true, so lockPiece2 gets the key's order minus 1 and lockPiece1 gets plus 1.
        bool flipped = distLock1 > distLock2;

        if (flipped)
        {
            behindKey = lockPiece2;
            aheadOfKey = lockPiece1;
        }

        behindKey.sortingOrder = key.sortingOrder - 1;
        aheadOfKey.sortingOrder = key.sortingOrder + 1;

        return flipped;
    }
	
    void OnTriggerEnter2D(Collider2D other)
    {
        Ninja n = other.GetComponent<Ninja>();

        if (n && Key.CarriedKey)
        {
            Key.CarriedKey.StartGateApproach(this);
        }
    }

    public void ResetForCheckpoint()
    {
        splitToPieces.ResetBodyParts();
        centerCollider.enabled = true;
        GetComponent<Collider2D>().enabled = true;
    }
}
