/*
 * Shows the saved karma total and, after GrantKarma, animates the displayed number from the old
 * total up to the new one.
 */
using UnityEngine;

public class KarmaText : MonoBehaviour {

	public float animationTime;
	private float animationSpeed;

	private TextMesh textMesh;
	
	private float maxKarma;
	private float currentKarma;

	void Awake () {
			
		textMesh=GetComponent<TextMesh>();
		
		maxKarma = DataManager.GetKarma();
		// Starting equal to the target keeps FixedUpdate idle until GrantKarma raises maxKarma.
		currentKarma = maxKarma;
		
		RefreshText();
	}
	
	void FixedUpdate () {
		
		if(currentKarma==maxKarma)return;
		
		currentKarma = Helpers.AnimateScoreNumber(currentKarma, animationSpeed, maxKarma);
		textMesh.text=((int)currentKarma).ToString();
		
		
		
	}
	
	public void GrantKarma(int amount){
		// The target is read before AddKarma saves the amount, so it equals the new total. The
		// speed makes the count cover the amount in animationTime.
		maxKarma=DataManager.GetKarma()+amount;
		DataManager.AddKarma(amount);
		
		animationSpeed=amount/animationTime;
	
	}
	
	void RefreshText(){
		textMesh.text=(DataManager.GetKarma()).ToString();
	}
}
