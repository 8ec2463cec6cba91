/*
 * Serializable record of a power-up prefab, how many are owned and whether it is activated.
 */
using UnityEngine;

[System.Serializable]
public class OwnedPowerUp 
{
  public Transform powerUpPrefab;
  public int amountOwned;
  public bool activated;
}
