/*
 * At Start, shifts AudioSource volume by a random amount within plus or minus maxAmount.
 */
using UnityEngine;

public class VolumeRandomization : MonoBehaviour {
		public float maxAmount;
	
		void Start () {
				GetComponent<AudioSource>().volume += Random.Range(-maxAmount, maxAmount);
		}
}
