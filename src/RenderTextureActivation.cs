/*
 * In Start, applies mainCameraMask to the main camera and parents hackCamera to it at zero offset,
 * so both move together.
 */
using UnityEngine;

public class RenderTextureActivation : MonoBehaviour {
	public LayerMask mainCameraMask;
	public Camera hackCamera;

	void Start () {
		Camera.main.cullingMask = mainCameraMask;

		hackCamera.transform.parent = Camera.main.transform;
		hackCamera.transform.localPosition = Vector3.zero;
	}
	
	void Update () {
		
	}
}
