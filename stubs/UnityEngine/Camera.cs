// Stand-in for Unity's UnityEngine.Camera: Camera.main and the screen/world conversions of an
// orthographic camera; nothing is rendered.
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5;
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;

		public static Camera main => EngineHost.SceneObjects()
			.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

		float PixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		float PixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect => PixelWidth / PixelHeight;

		/// <summary>
		/// Uses orthographic math even when orthographic is false; Unity then projects in
		/// perspective.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float x = (p.x / PixelWidth * 2 - 1) * orthographicSize * aspect, y = (p.y / PixelHeight * 2 - 1) * orthographicSize;
			return transform.position + transform.right * x + transform.up * y + transform.forward * p.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			float x = Vector3.Dot(d, transform.right), y = Vector3.Dot(d, transform.up);
			return new Vector3((x / (orthographicSize * aspect) + 1) / 2 * PixelWidth, (y / orthographicSize + 1) / 2 * PixelHeight, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);

		/// <summary>
		/// Draws nothing, unlike Unity, which renders the camera's view at once.
		/// </summary>
		public void Render() { }
	}
}
