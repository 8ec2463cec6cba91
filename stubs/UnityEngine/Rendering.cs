// Stand-in for Unity's renderers, sprites, materials, textures, text meshes, particle systems,
// animators, audio sources and joints: data holders that keep what is set and answer it back.
// Nothing is drawn, animated or heard.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		Material[] materialsValue = { new Material() };
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>
		/// Returns the shared material itself, where Unity copies it for this renderer on first
		/// use; a change here reaches every renderer sharing that Material.
		/// </summary>
		public Material material { get { return materialsValue[0]; } set { materialsValue[0] = value; } }
		/// <summary>
		/// Keeps and returns the array itself; Unity gives and takes copies.
		/// </summary>
		public Material[] materials { get { return materialsValue; } set { materialsValue = value; } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer {
		public float time { get; set; } = 5;
		public float startWidth { get; set; } = 1;
		public float endWidth { get; set; } = 1;
	}

	public class Sprite : Object { }
	public class Font : Object { }
	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class RenderTexture : Texture {
		public FilterMode filterMode { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Shader : Object { }

	public class Material : Object {
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Color color { get; set; } = Color.white;
		public Shader shader { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		/// <summary>
		/// Kept under its own key only, so mainTextureOffset never changes, as it would in Unity
		/// for the main texture.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_Offset"] = offset; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) => properties.TryGetValue(propertyName, out object v) && v is float f ? f : 0;
	}

	public class TextMesh : Component {
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component {
		/// <summary>How many particles were emitted in all (none is simulated).</summary>
		public int EmittedCount { get; private set; }
		public bool isPlaying { get; private set; } = true;
		public bool enableEmission { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public void Emit(int count) { EmittedCount += count; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public struct AnimatorStateInfo {
		internal string stateName;
		/// <summary>
		/// Only the exact string last given to Play matches; Unity also accepts the state's full
		/// path with its layer name.
		/// </summary>
		public bool IsName(string name) => stateName == name;
	}

	/// <summary>Keeps its parameters and the state last played; there is no state machine.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		public float speed { get; set; } = 1;
		public AnimatorUpdateMode updateMode { get; set; }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// The layer and normalizedTime are ignored.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = state };
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		float volumeValue = 1;
		// Kept between 0 and 1, as Unity clamps it.
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class HingeJoint : Component {
		public float breakForce { get; set; } = float.PositiveInfinity;
	}

	public class HingeJoint2D : Behaviour {
		public Vector2 anchor { get; set; }
		public Rigidbody2D connectedBody { get; set; }
		public bool enableCollision { get; set; }
	}
}
