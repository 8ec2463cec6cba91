/*
 * After translating, keeps only the text before the first colon.
 */
using UnityEngine;

public class ContinueScreenHighScoreLocalizer : TranslatableUIText 
{
	public override void UpdateContent()
	{
		base.UpdateContent();

		string[] splitter = text.text.Split(':');
		text.text = splitter[0];
	}
}
