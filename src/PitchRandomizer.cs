using UnityEngine;

//Simple script that randomizes the pitch of the Audio Source that it
//is attached
public class PitchRandomizer : MonoBehaviour {
		public float maxAmount;
		public bool allowNegativePitch = true;

		/// <summary>
		/// Offsets the existing pitch, within ±maxAmount or 0..maxAmount.
		/// </summary>
		void Start () {
				float minAmount = allowNegativePitch ? -maxAmount : 0;
				float randomAmount = Random.Range(minAmount, maxAmount);
				GetComponent<AudioSource>().pitch += randomAmount;
		}
}
