/*
 * Shows a power-up prefab's count as text; ReduceAmount decrements the displayed number in place.
 */
using UnityEngine;

public class PowerUpSymbol : MonoBehaviour 
{
  public TextMesh textMesh;
  public Transform powerUpPrefab;
  
  public void SetText(string text)
  {
    textMesh.text = text;
  }

  public void ReduceAmount()
  {
    // int.Parse throws if the text is not an integer, so SetText must have stored a number first.
    textMesh.text = (int.Parse(textMesh.text) - 1).ToString();
  }
}
