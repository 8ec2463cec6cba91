/*
 * Eases a fill image toward the power-up's Vitality using TimeManager.RealDeltaTime, and drives
 * the meter's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpMeter : MonoBehaviour {
	public Image meterImage;
	public InfinitePowerUp powerUp;

	public static float fillLerpSpeed = 10;
	private float previousVitality;

	public Animator animator;

    public bool PowerUpActive => powerUp.Vitality > 0;

    void Start () {
		meterImage.fillAmount = 0;
	}
	
	void Update () {
		meterImage.fillAmount = Mathf.Lerp(meterImage.fillAmount, powerUp.Vitality, TimeManager.RealDeltaTime * fillLerpSpeed);
        
		// A rise while vitality was still above zero means a re-activation mid-run, so Refill
		// fires instead of the visibility update.
		if(powerUp.Vitality > previousVitality && previousVitality > 0){
			animator.SetTrigger("Refill");
		}else{
			animator.SetBool("Visible", PowerUpActive);
		}

		previousVitality = powerUp.Vitality;
	}
}
