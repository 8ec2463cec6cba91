/*
 * Keeps the saved karma total and counts the on-screen number down toward it. LoseKarma clamps the
 * total at zero and saves it at once. FixedUpdate lowers the displayed value by animationSpeed per
 * second until it reaches the total. CurrentKarma returns the saved total, not the displayed
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapKarmaManager : MonoBehaviour
{
	public Text karmaText;
	public float animationSpeed;
	
	private int targetKarma;
	private float currentKarma;
	
	public int CurrentKarma
	{
		get
		{
			return targetKarma;
		}
	}
	
	private void Start()
	{
		targetKarma = DataManager.GetKarma();
		currentKarma = (float)targetKarma;
		karmaText.text = targetKarma.ToString();
	}
	
	public void LoseKarma(int amount)
	{
		targetKarma -= amount;
		if(targetKarma < 0)
			targetKarma = 0;
		DataManager.SetKarma(targetKarma);
	}
	
	private void FixedUpdate()
	{
		if(targetKarma == currentKarma)
			return;
		
		currentKarma -= animationSpeed * Time.fixedDeltaTime;
		
		if(currentKarma < targetKarma)
			currentKarma = targetKarma;
		
		karmaText.text = ((int)Mathf.Round(currentKarma)).ToString();
	}
}
