using UnityEngine;

//Changes the properties on Fabric components
public class FabricTesting : MonoBehaviour {
		public Fabric.AudioComponent component;
		public float pitchRandomization;

		void Start () {
				// Applies the inspector pitch randomization to the Fabric component once at start.
				component.PitchRandomization = pitchRandomization;
		}
}
