// Stand-in for Unity's UnityEngine.GameObject: components, activation, tags and layers, finding,
// and SendMessage/BroadcastMessage by method name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keptOnLoad;
		/// <summary>A prefab template: outside the scene, its scripts don't run (see EngineHost.Prefab).</summary>
		internal bool isAsset;
		internal bool suspended;

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			EngineHost.Register(this);
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal static GameObject Suspended(string name, Type transformType) {
			var go = new GameObject(name, transformType == typeof(RectTransform) ? new[] { transformType } : new Type[0]);
			EngineHost.Unregister(go);
			go.suspended = true;
			return go;
		}

		Component Attach(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		internal Component AttachSuspended(Type type) => Attach(type);

		/// <summary>As Unity's serializer leaves a script: no serialized string, array, list or
		/// serializable class field is null.</summary>
		static void InitSerialized(object target, int depth) {
			// Nesting stops after depth 7 here; Unity's serializer goes down to a depth of 10.
			if (depth > 7) return;
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(target) != null) continue;
					// Every array and List field is filled here whatever its element type; Unity
					// fills only those whose element type it can serialize and leaves the rest
					// null.
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) {
						object value = Activator.CreateInstance(ft);
						if (ft.Assembly != typeof(GameObject).Assembly) InitSerialized(value, depth + 1);
						f.SetValue(target, value);
					}
				}
		}

		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !isAsset && !suspended && !destroyed;

		public void SetActive(bool value) {
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (componentType == typeof(RectTransform) && !(transform is RectTransform)) {
				var rect = new RectTransform { go = this };
				transform.ReplaceWith(rect);
				components[components.IndexOf(transform)] = rect;
				transform = rect;
				return rect;
			}
			Component c = Attach(componentType);
			InitSerialized(c, 0);
			if (c is MonoBehaviour b) EngineHost.AddBehaviour(b);
			EngineHost.Refresh(this, c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			transform.Hierarchy().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) {
					T found = t.gameObject.GetComponent<T>();
					if (found != null) return found;
				}
			return default(T);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in EngineHost.SceneObjects().Where(g => g.transform.parent == null && g.name == path[0] && g.activeInHierarchy)) {
					Transform found = root.transform.Find(path[1]);
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag never defined in the project gives an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			EngineHost.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			int received = EngineHost.SendMessageTo(this, methodName, value);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			int received = 0;
			foreach (Transform t in transform.Hierarchy().ToList())
				if (t.gameObject.activeInHierarchy) received += EngineHost.SendMessageTo(t.gameObject, methodName, parameter);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}
}
