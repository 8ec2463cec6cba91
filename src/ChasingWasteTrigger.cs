/*
 * When something enters, starts the waste passed to RegisterWaste, hands it to the manager and
 * disables its own collider, so each armed waste starts once.
 */
using UnityEngine;

public class ChasingWasteTrigger : MonoBehaviour
{
    ChasingWaste chasingWaste;

    ChasingWasteManager wasteManager;

    void Start()
    {
        wasteManager = GameObject.FindGameObjectWithTag("Saw Chaser").GetComponent<ChasingWasteManager>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Needs a waste from RegisterWaste before the first entry.
        chasingWaste.StartChasing();
        wasteManager.RegisterWaste(chasingWaste);
        GetComponent<Collider2D>().enabled = false;
    }

    public void RegisterWaste(ChasingWaste waste)
    {
        chasingWaste = waste;
        GetComponent<Collider2D>().enabled = true;
    }
}
