/*
 * Fades an overlay image's alpha by fadeSpeed per second. Activate shows the object and fades in,
 * stopping the component once alpha reaches targetAlpha. Deactivate re-enables the component and
 * fades out until alpha reaches zero, then deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapOverlay : MonoBehaviour
{
	public float targetAlpha;
	public float fadeSpeed;
	public Image overlayImage;
	
	private int fadeDirection = 1;
	
	private void FixedUpdate()
	{
		SetAlpha();
	}
	
	public void Activate()
	{
		fadeDirection = 1;
		gameObject.SetActive(true);
	}
	
	public void Deactivate()
	{
        enabled = true;
        fadeDirection = -1;
	}
	
	private void SetAlpha()
	{
		Color c = overlayImage.color;
		overlayImage.color = new Color(c.r, c.g, c.b, c.a + fadeDirection * fadeSpeed * Time.fixedDeltaTime);
		
		if(overlayImage.color.a >= targetAlpha)
		{
			overlayImage.color = new Color(c.r, c.g, c.b, targetAlpha);
            enabled = false;
		}
		else if(overlayImage.color.a <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}
