/*
 * On its first collision, adds a DieByAlpha fade to itself if it has a SpriteRenderer, otherwise
 * to every child renderer, then removes this component.
 */
using UnityEngine;

public class BodyPartCollision : MonoBehaviour {
		public float fadeSpeed;

		void OnCollisionEnter2D (Collision2D collision) {
				if (GetComponent<SpriteRenderer>()) {
						DieByAlpha dba = gameObject.AddComponent<DieByAlpha>();
						dba.fadeSpeed = fadeSpeed;
				}
				else {
						foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()) {
								DieByAlpha dba = sr.gameObject.AddComponent<DieByAlpha>();
								dba.fadeSpeed = fadeSpeed;
						}
				}
				Destroy(this);
		}
}
