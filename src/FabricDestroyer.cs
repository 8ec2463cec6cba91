/*
 * Keeps the first instance and immediately destroys the object of each later one.
 */
using UnityEngine;

public class FabricDestroyer : MonoBehaviour {
		public static FabricDestroyer instance;
	
		void Awake () {
				if (!instance) {
						instance = this;
				}
				else {
						DestroyImmediate(gameObject);
				}
		}
}
