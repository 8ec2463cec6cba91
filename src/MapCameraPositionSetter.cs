/*
 * On Awake, shifts the camera along x by the gap between leftEdgeObject and the world point the
 * camera maps from screen x 0.
 */
using UnityEngine;

public class MapCameraPositionSetter : MonoBehaviour
{
	public Transform leftEdgeObject;
	
	private void Awake()
	{
		Vector3 screenPos = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f, 0.5f, 0f));
		Vector3 difference = leftEdgeObject.position - screenPos;
		transform.position += difference.x * Vector3.right;
	}
}
