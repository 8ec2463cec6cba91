/*
 * Shows the karma total above the ninja. Received spirits are queued and added one at a time after
 * a delay; each addition shows the new total, restarts the scale bump and plays a glow. The text
 * fades in while spirits wait and fades out idleTime after the queue empties. It detaches from the
 * ninja at start and follows it by a fixed offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class NinjaKarmaText : AlphaText
{
    public Animator glowAnimator;
    public int sortingOrder;
    public CurveTicker scaleMotion;
    public float idleTime;
    public float queueTime;
    public Ninja ninja;
    enum State { appear, idle, disappear }
    State state = State.disappear;

    Transform ninjaTransform;
    Vector3 offSet;
    int karma;
    Vector3 startScale;
    Queue<int> spiritKarmas;

    public int Karma { get { return karma; } }
    bool Appearing { get { return state == State.appear; } }

    protected override void Start()
    {
        base.Start();

        ninjaTransform = transform.parent;
        transform.parent = null;
        startScale = transform.localScale;
        transform.right = Vector3.right;
        transform.position = new Vector3(transform.position.x, transform.position.y, -5);

        // Measured after z is forced to -5, so while the ninja's z stays unchanged the text stays
        // at z -5.
        offSet = ninjaTransform.position - transform.position;

        // just to make the KarmaText above pool
        GetComponent<Renderer>().sortingOrder = sortingOrder;
        spiritKarmas = new Queue<int>();
        
    }

    void FixedUpdate()
    {
        if (ninjaTransform)
            transform.position = ninjaTransform.position - offSet;

        HandleScaling();

        // The idle state leaves alpha where it is; fading in stops at startAlpha and fading out
        // stops at 0.
        if (Appearing)
            HandleAppearing();
        else if (state == State.disappear)
            HandleDisappearing();
    }

    void HandleScaling()
    {
        if (scaleMotion.Off)
            return;

        transform.localScale = scaleMotion.Value * startScale;
        scaleMotion.Tick();
    }

    void Disappear()
    {
        state = State.disappear;
    }

    void HandleAppearing()
    {
        if (textMesh.color.a == startAlpha)
            return;

        alphaMotion.SetDirection(CurveTicker.Direction.forward);
        AnimateAlpha();
    }

    void HandleDisappearing()
    {
        if (textMesh.color.a == 0)
            return;

        alphaMotion.SetDirection(CurveTicker.Direction.backward);
        AnimateAlpha();

    }

    public void ReceiveSpirit(int karmaWorth)
    {
        CancelInvoke("Disappear");
        spiritKarmas.Enqueue(karmaWorth);
        // Only a spirit entering an empty queue starts the Dequeue chain, so one chain runs at a
        // time.
        if (spiritKarmas.Count == 1)
        {
            state = State.appear;
            Invoke("Dequeue", queueTime);
        }
    }

    void Dequeue()
    {
        int karmaWorth = spiritKarmas.Dequeue();
        karma += karmaWorth;
        textMesh.text = "" + karma;
        scaleMotion.ResetMotion();
        // Spirits worth over 999 count as large: they notify the ScoreManager and get the big
        // glow.
        if(karmaWorth > 999)
            Camera.main.GetComponent<ScoreManager>().LargeSpiritFound();

        if (!ninja.Dead)
        {
            if (karmaWorth > 999)
                glowAnimator.Play("Big Glow", -1, 0f);
            else
                glowAnimator.Play("Glow", -1, 0f);
        }
        

        if(spiritKarmas.Count < 1)
        {
            Invoke("Disappear", idleTime);
            return;
        }
        // The wait shrinks as the queue grows: with queueTime 0.6 and three spirits left, the next
        // one is added after 0.2 seconds.
        Invoke("Dequeue", queueTime/spiritKarmas.Count);

    }
}
