/*
 * Lets a sprite or mesh piece of a character break off. ResetPart puts it back on its parent with
 * its saved local pose and alpha, frozen, and with this component disabled. Activate either hides
 * it, keeps it on a parent part, or detaches it and flings it with a random impulse whose x sign
 * comes from SetDirection. Once enabled, FixedUpdate spins a detached part until its first
 * collision, then fades it out and deactivates it at zero alpha. A part that stays on its parent
 * starts fading only after that parent stops spinning.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public bool useColliders = true;
    public string collisionSound;

    public Transform parent;
    public Vector3 startLocalPosition;
    public Vector3 startLocalScale;
    public Quaternion startLocalRotation;

    public bool stayOnParent;
    public bool fadeInstantly;
    public bool disableInstantly;

    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Multiplies both the horizontal push and the spin; it starts at 0, so without SetDirection
    /// before Activate the part gets neither.
    /// </summary>
    private int direction;

    /// <summary>
    /// Shared tuning for all parts: spin in degrees per second, and alpha lost per second while
    /// fading.
    /// </summary>
    private static float rollSpeed = 400;
    private static float fadeSpeed = 1;
    private static float minForceX = 250;
    private static float maxForceX = 500;
    private static float minForceY = 0;
    private static float maxForceY = 500;

    private bool rotate = true;
    /// <summary>
    /// Captured in Awake so that ResetPart can restore the original transparency.
    /// </summary>
    private float startAlpha;

    private BodyPart parentBodyPart;

    public bool Rotate
    {
        get
        {
            return rotate;
        }
    }

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer)
        {
            startAlpha = spriteRenderer.color.a;
		} else
		{
			// Mesh parts without a SpriteRenderer fall back to the material color; with neither
			// renderer, startAlpha stays 0.
			if (GetComponent<Renderer> ())
			{
				startAlpha = GetComponent<Renderer> ().material.color.a;
			}
		}
    }

    protected virtual void FixedUpdate()
    {
        if (stayOnParent)
        {
            HandleStayOnParent();
            return;
        }

        if (rotate)
        {
            transform.Rotate(Vector3.forward * direction * rollSpeed * Time.fixedDeltaTime);
        }

        // Parts without colliders never collide, so they fade from the start; fadeInstantly fades
        // a part even while it still spins.
        if (!rotate || fadeInstantly || !useColliders)
        {
            HandleFading();
        }
    }

    void HandleFading()
    {
        // Stays 0 without a renderer, so such a part is deactivated on its first fading step.
        float alpha = 0;

        float multiplier = fadeSpeed * Time.fixedDeltaTime;
        if (fadeInstantly)
        {
            // Ten times faster: with a 0.02 s step, alpha drops 0.2 per step instead of 0.02, so
            // an alpha of 1 is gone in five steps.
            multiplier *= 10f;
        }

        if (spriteRenderer)
        {
            alpha = spriteRenderer.color.a - multiplier;
        } else
		{
			if (GetComponent<Renderer> ())
			{
				alpha = GetComponent<Renderer> ().material.color.a - multiplier;
			}
		}

        SetAlpha(alpha);
        if (alpha <= 0)
        {
            // Both the component and the object go off, so fading stops at zero.
            enabled = false;
            gameObject.SetActive(false);
        }
    }

    void HandleStayOnParent()
    {
        // parentBodyPart is only assigned in Activate, so this path relies on Activate having run.
        if (!parentBodyPart.Rotate)
        {
            HandleFading();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        SoundManager.PlayParentedSound(collisionSound, gameObject);
        // Stopping the spin starts fading on the next step, and also starts fading in any
        // stayOnParent child of this part.
        rotate = false;
    }

    void SetAlpha(float alpha)
    {
        if (spriteRenderer)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
		} else
		{
			if (GetComponent<Renderer> ())
			{
				GetComponent<Renderer> ().material.color = new Color (GetComponent<Renderer> ().material.color.r, GetComponent<Renderer> ().material.color.g, GetComponent<Renderer> ().material.color.b, alpha);
			}
		}
    }

    public void SetDirection(int newDirection)
    {
        direction = newDirection;
    }

    public virtual void ResetPart()
    {
        gameObject.SetActive(true);
        transform.parent = parent;
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        transform.localScale = startLocalScale;
        SetAlpha(startAlpha);
        // Collider off and body kinematic keep the reattached part from reacting to physics until
        // the next Activate.
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        rotate = true;
        // Disabled so FixedUpdate does nothing until Activate turns it back on.
        enabled = false;
    }

    public virtual void Activate()
    {
        if (disableInstantly)
        {
            gameObject.SetActive(false);
            return;
        }

        enabled = true;

        if (stayOnParent)
        {
            // The part stays attached and only looks up the BodyPart on its current transform
            // parent, whose spin state controls when it fades.
            parentBodyPart = transform.parent.GetComponent<BodyPart>();
        }
        else
        {
            if (useColliders)
            {
                GetComponent<Collider2D>().enabled = true;
            }

            GetComponent<Rigidbody2D>().isKinematic = false;
            transform.parent = null;

            // For example, direction -1 gives an x force between -500 and -250 and a y force
            // between 0 and 500.
            float forceX = Random.Range(minForceX, maxForceX) * direction;
            float forceY = Random.Range(minForceY, maxForceY);
            Helpers.AddImpulseForce(GetComponent<Rigidbody2D>(), forceX * Vector3.right + forceY * Vector3.up);

            // A part turned about 180 degrees in Y is given a Y of 0 and a negated x scale, which
            // keeps the same look without the Y rotation.
            if (transform.eulerAngles.y > 170)
            {
                if (transform.eulerAngles.y < 190)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                }
            }
        }
    }
}
