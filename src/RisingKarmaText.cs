/*
 * A pooled text that, on waking, attaches to the Player-tagged object. Each physics step it rises
 * along moveMotion from its spawn point and fades by alphaMotion, returning to the pool when the
 * alpha curve ends.
 */
using UnityEngine;

public class RisingKarmaText : Poolable
{
    public CurveTicker moveMotion;
    public CurveTicker alphaMotion;

    TextMesh textMesh;
    Vector3 startPosition;

    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
    }

    void FixedUpdate()
    {
        HandleMovement();
        HandleAlpha();
    }

    void HandleMovement()
    {
        transform.localPosition = startPosition + moveMotion.Value * Vector3.up;
        moveMotion.Tick();
    }

    void HandleAlpha()
    {
        SetAlpha(alphaMotion.Value);
        alphaMotion.Tick();

        if (alphaMotion.Off)
            ResetForPool();
    }

    public override void WakeUp()
    {
        base.WakeUp();

        SetAlpha(0);
        alphaMotion.ResetMotion();
        moveMotion.ResetMotion();

        // Parenting before reading localPosition makes the rise relative to the player, so the
        // text moves along with it.
        transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
        startPosition = transform.localPosition;
    }

    void SetAlpha(float alpha)
    {
        textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
    }

    public void SetText(string text)
    {
        textMesh.text = text;
    }

}
