/*
 * Holds a title overlay until the fade key or a left click, then activates the music object and
 * lowers the alpha of the overlay sprite and the start text every physics step, destroying this
 * object when the sprite reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeScreen : MonoBehaviour {

    public Text startText;
    public float fadeSpeed;
    public KeyCode fadeKey = KeyCode.S;
    public GameObject music;
    SpriteRenderer spriteRenderer;
    bool fading;
    public float textFadeSpeed = 3;

	void Start ()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
	}
	

	void Update ()
    {
	    if (!fading)
        {
            if (Input.GetKeyDown(fadeKey) || Input.GetMouseButtonDown(0))
            {
                if (music)
                    music.SetActive(true);
                fading = true;
            }
            return;
        }
	}

    void FixedUpdate()
    {
        if (!fading)
            return;

        // fade screen out
        float newAlpha = spriteRenderer.color.a - fadeSpeed * Time.fixedDeltaTime;
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, newAlpha);

        // fade tap to start
        startText.color = new Color(startText.color.r, startText.color.g, startText.color.b, startText.color.a - textFadeSpeed * Time.fixedDeltaTime);

        // Only the sprite decides the end: alpha 1 at fadeSpeed 0.5 lasts two seconds, while a
        // textFadeSpeed of 3 clears the text in a third of one.
        if (newAlpha <= 0)
            Destroy(gameObject);
    }

}
