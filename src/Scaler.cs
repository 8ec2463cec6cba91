/*
 * Scales the object from its starting scale by the CurveTicker's current value, reading that value
 * before advancing the ticker each physics step.
 */
using UnityEngine;

public class Scaler : MonoBehaviour
{
    public CurveTicker motion;
    Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
    }

	void FixedUpdate ()
	{
        transform.localScale = startScale * motion.Value;
        motion.Tick();
    }
}
