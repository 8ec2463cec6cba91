/*
 * On first entry, plays music, has each spirit creator spawn spirits, then disables its collider
 * so it fires only once.
 */
using UnityEngine;

public class ToxicDragonSpiritBurst : MonoBehaviour {

	public string musicEvent;
	public SpiritCreator[] spiritCreators;

	void OnTriggerEnter2D (Collider2D other) {
		SoundManager.PlaySound(musicEvent);
		for (int i = 0; i < spiritCreators.Length; i ++) {
			spiritCreators[i].CreateSpirits();
		}
		GetComponent<Collider2D>().enabled = false;
	}
}
