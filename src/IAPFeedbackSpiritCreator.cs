/*
 * Shoots rings of pooled spirits outward from this object toward the money text's spirit target,
 * several batches spawnInterval seconds apart. The static currentCreator lets code without a
 * reference, such as FreeMoneyButton, trigger whichever creator last called SetAsCurrentCreator,
 * so that call must happen first.
 */
using UnityEngine;

public class IAPFeedbackSpiritCreator : MonoBehaviour {

    static IAPFeedbackSpiritCreator currentCreator;

	public Pooler[] spiritPoolers;
    public int spiritsPerBatch;
    public int batchCount;
    Transform target;
    int batchesLeft;
    float spawnInterval = 0.25f;
    string spawnSound = "Fubu/IAP Spirits";
    public string extraBigSound;

	void Start () {
        // The target is read once at Start from the object tagged "Money Text".
        target = GameObject.FindGameObjectWithTag("Money Text").GetComponent<MoneyText>().shopSpiritTarget;
	}

    public void SpawnSpirits()
    {
        // The batch counter is reset on every call; calling again mid-sequence restarts the count
        // while the already scheduled Spawn still runs.
        batchesLeft = batchCount;
        Spawn();
    }

    void Spawn()
    {
        Vector3 startDirection = Vector3.up;
        float startAngle = Random.Range(0.0f, 360.0f);
        startDirection = Quaternion.AngleAxis(startAngle, Vector3.forward) * startDirection;

        // Spirits are spread evenly around a random starting angle. With 8 per batch they sit 45
        // degrees apart, rotated about the Z axis.
        float angleOffset = 360.0f / (float)spiritsPerBatch;

        for(int i = 0; i < spiritsPerBatch; i++)
        {
            CreateSpirit(startDirection);
            startDirection = Quaternion.AngleAxis(angleOffset, Vector3.forward) * startDirection;
        }

        // Even with batchCount 0 or 1, one batch is spawned; with 3, Spawn reschedules itself
        // twice, 0.25 s apart. The sound plays once per batch.
        batchesLeft--;
        if (batchesLeft > 0)
            Invoke("Spawn", spawnInterval);
        SoundManager.PlaySound(spawnSound);
    }

    void CreateSpirit(Vector3 direction)
    {
        // Each spirit comes from a randomly chosen pool, starts at this object's position and is
        // then given its direction and target.
        int poolIndex = Random.Range(0, spiritPoolers.Length);
        Pooler currentPooler = spiritPoolers[poolIndex];
        FlyingShopSpirit spirit = currentPooler.SpawnFromPool().GetComponent<FlyingShopSpirit>();
        spirit.transform.position = transform.position;
        spirit.GiveDirection(direction, target);
    }

    public void SetAsCurrentCreator()
    {
        currentCreator = this;
    }

    public static void SpawnSpiritsFromCurrentCreator()
    {
        currentCreator.SpawnSpirits();
    }
}
