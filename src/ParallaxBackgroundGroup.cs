/*
 * Leapfrogs a background group ahead of the main camera. Each physics step, if the camera is more
 * than maxXDistance right of the group, the group moves to the camera's x plus that gap. The
 * vertical check does the same upward and also lowers every sprite's sorting order by 75. Both
 * limits are statics that ParallaxBackgroundGroupMaster can overwrite.
 */
using UnityEngine;

public class ParallaxBackgroundGroup : MonoBehaviour {
	private Ninja ninja;

	private static int sortingOrderOffset = 75;
	public static float maxXDistance = 50;
	public static float maxYDistance = 30;

	void Start () {
		
	}

	void FixedUpdate () {
		float xDiff = Camera.main.transform.position.x - transform.position.x;

		if(xDiff > maxXDistance){
			// Camera at 120 and group at 60 gives a gap of 60, over 50, so the group lands at 180.
			float X = Camera.main.transform.position.x + xDiff;

			transform.position = new Vector3(X,transform.position.y,transform.position.z);
		}

		float yDiff = Camera.main.transform.position.y - transform.position.y;
		
		if(yDiff > maxYDistance){
			float Y = Camera.main.transform.position.y + yDiff;

			transform.position = new Vector3(transform.position.x,Y,transform.position.z);

            ChangeSortingOrders(transform, -1);
        }
	}

    /// <summary>
    /// Recurses through every descendant before the target itself, shifting each SpriteRenderer by
    /// direction times the offset.
    /// </summary>
    void ChangeSortingOrders(Transform target, int direction) {
        foreach (Transform child in target) ChangeSortingOrders(child, direction);

        var spriteRenderer = target.GetComponent<SpriteRenderer>();
        if (spriteRenderer) spriteRenderer.sortingOrder += direction * sortingOrderOffset;
    }
}
