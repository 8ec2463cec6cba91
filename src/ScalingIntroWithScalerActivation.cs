/*
 * Keeps targetScalers disabled while the intro scale curve plays and turns them on once the curve
 * reports Off.
 */
using UnityEngine;

public class ScalingIntroWithScalerActivation : IntroScale 
{
  public Scaler[] targetScalers;

	private void Awake () 
  {
    ToggleScalers(false);
    // Captures the starting scale before Reset so the intro has the original size to work from.
    startScale = transform.localScale;
    Reset();
	}

  protected override void FixedUpdate ()
  {
    base.FixedUpdate();
    if(curve.Off)
      ToggleScalers(true);
  }
	
  private void ToggleScalers(bool value)
  {
    for (int i = 0; i < targetScalers.Length; i++)
    {
      targetScalers[i].enabled = value;
    }
  }
}
