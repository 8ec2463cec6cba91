using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the owned power-up icons in a centred row above the player at level start, launching them
/// one by one and then hiding.
/// </summary>
public class PowerUpSymbols : MonoBehaviour 
{
  public float interval = 1;
  public float height = 2;
  public float startDelay = 0.5f;
  public float launchDelay = 0.25f;
  public float disableTime = 10;

  // link to power up symbols
  public PowerUpSymbol[] powerUpSymbols;
  
  private Queue<OwnedPowerUp> powerUps;
  private float xOffset;
  private int powerUpCount;

  private void Awake()
  {
    // start empty
    powerUps = new Queue<OwnedPowerUp>();

    // launch powerupsymbols at a delay for power up count
    Invoke("LaunchPowerUpSymbols", startDelay);

    //disable after fade
    Invoke("Disable", disableTime);
  }

  private void Disable()
  {
    gameObject.SetActive(false);
  }

  public void EnterPowerUp(OwnedPowerUp powerUp)
  {
    powerUps.Enqueue(powerUp);
  }

  // launch first power up symbol
  private void LaunchPowerUpSymbols()
  {
    // Icons are shown only on the first load of a level, and disableTime still hides the object
    // later.
    if(!PowerUpManager.FirstLevelLoad)
      return;

    powerUpCount = powerUps.Count;
    
    // hide and return if no power ups available
    if(powerUpCount < 1)
    {
      gameObject.SetActive(false);
      return;
    }

    // get offset for centering horizontally
    xOffset = (powerUpCount - 1) * 0.5f * interval;

    // set position
    Transform player = GameObject.FindGameObjectWithTag("Player").transform;
    transform.position = player.position;
    
    // launch and recursive call
    LaunchPowerUp();
  }

  // launch one power up symbol
  private void LaunchPowerUp()
  {
    // dequeue
    OwnedPowerUp powerUp = powerUps.Dequeue();
    
    // find symbol
    PowerUpSymbol powerUpSymbol = FindPowerUpSymbol(powerUp.powerUpPrefab);

    // set symbol's amount owned to powerup's amount owned
    powerUpSymbol.SetText((powerUp.amountOwned + 1).ToString());

    // set pos according to amount of power up symbols
    powerUpSymbol.transform.position = transform.position + (Vector3.up * height) - 
      (Vector3.right * xOffset) + (Vector3.right * interval) * (powerUpCount - 
      (powerUps.Count + 1));

    // launch symbol
    powerUpSymbol.gameObject.SetActive(true);

    // if there's more power ups left, do the recursive launch thing
    if(powerUps.Count > 0)
      Invoke("LaunchPowerUp", launchDelay);
  }

  // loop through array of power up symbols
  private PowerUpSymbol FindPowerUpSymbol(Transform powerUpPrefab)
  {
    // The icon is matched by prefab reference. A power-up with no icon returns null, and
    // LaunchPowerUp then fails.
    for (int i = 0; i < powerUpSymbols.Length; i++)
    {
      if(powerUpSymbols[i].powerUpPrefab == powerUpPrefab)
        return powerUpSymbols[i];
    }

    return null;
  }
}
