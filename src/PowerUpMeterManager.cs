/*
 * Lays out the meters of currently active power-ups as a centred row. Each frame it records which
 * meters became active or inactive, eases every active meter toward its slot, and shuts down all
 * power-ups when the ninja comes back to life. activeMeters keeps activation order, which decides
 * each meter's slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpMeterManager : MonoBehaviour
{
    public float meterFillLerpSpeed = 10.0f;
    public List<PowerUpMeter> meters;
    List<PowerUpMeter> activeMeters;

    public float step;
    public float moveSpeed;
    Ninja ninja;
    bool ninjaWasDead;

    void Start ()
    {
        activeMeters = new List<PowerUpMeter>();
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();

        // The fill speed is stored in a static field on PowerUpMeter, so every meter shares this
        // manager's value.
        PowerUpMeter.fillLerpSpeed = meterFillLerpSpeed;
	}

    void Update()
    {
        UpdateActiveMeters();
        AlignActiveMeters();
        HandleNinjaDead();
    }

    void HandleNinjaDead()
    {
        // Only the dead-to-alive transition, such as a respawn after continuing, shuts down the
        // power-ups of all meters, active or not.
        if (!ninja.Dead && ninjaWasDead)
        {
            for(int i = 0; i < meters.Count; i++)
            {
                meters[i].powerUp.ShutDown();
            }
        }
        ninjaWasDead = ninja.Dead;    
    }

    void AlignActiveMeters()
    {
        for (int i = 0; i < activeMeters.Count; i++)
        {
            float halfStep = (step * 0.5f);
            // For example, step 100 with 3 active meters gives halfStep 50, startOffset -100 and
            // slots at -100, 0 and 100.
            float startOffset = -(halfStep * (activeMeters.Count - 1));
            float childPosition = startOffset + step * i;
            RectTransform rectTransform = activeMeters[i].GetComponent<RectTransform>();
            // Eases by moveSpeed times TimeManager.RealDeltaTime per frame; with moveSpeed 10 and
            // 0.016 s, each meter covers 16% of its remaining gap. A factor above 1 is clamped by
            // Lerp.
            float lerpedPosition = Mathf.Lerp(rectTransform.anchoredPosition.x, childPosition, moveSpeed * TimeManager.RealDeltaTime);
            rectTransform.anchoredPosition = new Vector2(lerpedPosition, rectTransform.anchoredPosition.y);
        }
    }

    void UpdateActiveMeters()
    {
        for (int i = 0; i < meters.Count; i++)
        {
            if (meters[i].PowerUpActive)
            {
                if (!activeMeters.Contains(meters[i]))
                {
                    RectTransform rectTransform = meters[i].GetComponent<RectTransform>();
                    // The first active meter is placed at x 0; later ones start one step right of
                    // the last active meter and then slide into the centred layout.
                    if (activeMeters.Count < 1)
                    {
                        rectTransform.anchoredPosition = new Vector2(0.0f, rectTransform.anchoredPosition.y);
                    }
                    else
                    {
                        float refPosition = activeMeters[activeMeters.Count - 1].GetComponent<RectTransform>().anchoredPosition.x;
                        float position = refPosition + step;
                        rectTransform.anchoredPosition = new Vector2(position, rectTransform.anchoredPosition.y);
                    }
                    activeMeters.Add(meters[i]);
                }
            }
            else if (activeMeters.Contains(meters[i]))
            {
                // Removing a meter keeps the order of the others, and the rest close the gap
                // through AlignActiveMeters.
                activeMeters.Remove(meters[i]);
            }
        }
    }
}
