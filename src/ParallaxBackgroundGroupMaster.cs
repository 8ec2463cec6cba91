/*
 * Copies its inspector distances into the shared group statics in Awake and draws their cyan box,
 * centered on the camera during play or on itself in the editor.
 */
using UnityEngine;

public class ParallaxBackgroundGroupMaster : MonoBehaviour {
	public float maxXDistance = 50f;
	public float maxYDistance = 30f;

	void Awake () {
		ParallaxBackgroundGroup.maxXDistance = maxXDistance;
		ParallaxBackgroundGroup.maxYDistance = maxYDistance;
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.cyan;

		Vector3 pos = Application.isPlaying ? Camera.main.transform.position : transform.position;

		// Each distance is doubled for the box size, giving 100 by 60 with the defaults.
		Gizmos.DrawWireCube(pos, new Vector3(2 * maxXDistance, 2 * maxYDistance));
	}
}
