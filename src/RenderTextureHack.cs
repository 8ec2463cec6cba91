/*
 * Renders through this camera into a low-height, point-filtered render texture shown on a quad.
 * Start limits the main camera's culling mask and parents this camera and pixelyCamera to it. It
 * also rescales the score canvas, hides two side-button anchors and sizes the texture to the
 * screen aspect. testMode skips everything after finding the camera, and Update renders manually
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureHack : MonoBehaviour {
	public LayerMask mainCameraMask;
	private Camera myCamera;
	public Camera pixelyCamera;
	public MeshRenderer quadRenderer;

	public int height = 225;

	private static float canvasScalingMultiplier = 0.02f;

	public bool testMode;

	void Start () {
		myCamera = GetComponent<Camera>();
		if(testMode)return;

		Camera.main.cullingMask = mainCameraMask;

		transform.parent = Camera.main.transform;
		transform.localPosition = Vector3.zero;

		pixelyCamera.transform.parent = transform.parent;
		pixelyCamera.transform.localPosition = Vector3.zero;

		DeathScreen deathScreen = Camera.main.GetComponent<DeathScreen>();
		CanvasScaler scoreCanvasScaler = deathScreen.scoreCanvasObject.GetComponent<CanvasScaler>();
		// The reference resolution scales by 0.02 times height, which is 4.5 at the default 225.
		scoreCanvasScaler.referenceResolution *= canvasScalingMultiplier * height;
		scoreCanvasScaler.GetComponent<Canvas>().worldCamera = myCamera;

		deathScreen.sideButtonsCanvas.transform.Find("Remove Ads Anchor").gameObject.SetActive(false);
		deathScreen.sideButtonsCanvas.transform.Find("More Garriza Anchor").gameObject.SetActive(false);

		float ratio = ((float)Screen.width) / ((float)Screen.height);
		// Width keeps the screen aspect: 1920 by 1080 gives 1.778 times 225, rounded to 400.
		float width = Mathf.Round(ratio * height);

		myCamera.targetTexture = new RenderTexture((int)width, height, 24);
		myCamera.targetTexture.filterMode = FilterMode.Point;

		quadRenderer.material.SetTexture("_MainTex", myCamera.targetTexture);
		// Stretching the quad's x by the same ratio keeps the texture undistorted.
		float newWidth = quadRenderer.transform.localScale.y * ratio;
		quadRenderer.transform.localScale = new Vector3(newWidth, quadRenderer.transform.localScale.y, quadRenderer.transform.localScale.z);
	}
	
	void Update () {
		myCamera.Render();
	}
}
