/*
 * Each physics step compares two heights. When heightObject is above lowObject, the crossroad
 * takes heightPath and the moving-platform trigger's collider is enabled. Otherwise it takes
 * normalPath and the collider is disabled.
 */
using UnityEngine;

public class ClimberPathChangerWithMovingPlatform : MonoBehaviour {
	public Transform heightObject;
	public Transform lowObject;
	public ClimberCrossRoad crossRoad;
	public ClimberPath normalPath;
	public ClimberPath heightPath;
	public ClimberMovingPlatformTrigger movingPlatformTrigger;

	void FixedUpdate () {
		bool height = (heightObject.transform.position.y > lowObject.position.y);
		if (height) {
			crossRoad.primaryPath = heightPath;
		} else {
			crossRoad.primaryPath = normalPath;
		}
		movingPlatformTrigger.GetComponent<Collider2D> ().enabled = height;
	}
}
