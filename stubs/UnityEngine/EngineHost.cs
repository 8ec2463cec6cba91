// The engine stand-in's own control class, for the host and the tests (not a Unity type): it runs
// frames as Unity's player loop does (Start, FixedUpdate and physics, input messages, Update,
// coroutines, Invoke, LateUpdate, end of frame, destruction, scene loading), calls the life-cycle
// messages on scripts, and lets the host set input, register the build's scenes and reset all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static int? pendingScene;
		static AsyncOperation pendingOperation;
		static float fixedAccumulator;

		/// <summary>Exceptions thrown by scripts during messages; Unity logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Length of one frame in unscaled seconds.</summary>
		public static float FrameTime = 1f / 60f;

		internal static float time, unscaledTime, deltaTime, unscaledDeltaTime, levelLoadTime, fixedTime;
		internal static float fixedDeltaTime = 0.02f, timeScale = 1;
		internal static bool inFixedStep;
		internal static int frameCount;
		internal static int loadedLevel;

		class InvokeEntry {
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		// --- objects and life cycle ---

		internal static void Register(GameObject go) { if (!objects.Contains(go)) objects.Add(go); }
		internal static void Unregister(GameObject go) { objects.Remove(go); }
		internal static void AddBehaviour(MonoBehaviour b) { behaviours.Add(b); }
		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();

		/// <summary>A prefab template: a GameObject outside the scene whose scripts don't run until it is instantiated.</summary>
		public static GameObject Prefab(string name) {
			var go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		/// <summary>Brings the scripts under root (or just one component) in line with their object's state:
		/// Awake on first activation, OnEnable and OnDisable as they become enabled and active or stop being.</summary>
		internal static void Refresh(GameObject root, Component only = null) {
			if (root.suspended || root.isAsset) return;
			foreach (Transform t in root.transform.Hierarchy().ToList()) {
				GameObject go = t.gameObject;
				var list = only != null ? (go == root ? new List<Component> { only } : new List<Component>()) : go.components.ToList();
				foreach (MonoBehaviour b in list.OfType<MonoBehaviour>()) {
					if (b.destroyed || go.destroyed) continue;
					if (!b.awoken && go.activeInHierarchy) {
						b.awoken = true;
						Call(b, "Awake", null);
					}
					bool shouldBeLive = b.awoken && !b.destroyed && b.enabled && go.activeInHierarchy;
					if (shouldBeLive && !b.live) {
						b.live = true;
						Call(b, "OnEnable", null);
					} else if (!shouldBeLive && b.live) {
						b.live = false;
						Call(b, "OnDisable", null);
					}
					if (!go.activeInHierarchy) StopCoroutines(b, c => true);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			destroyQueue.Add((obj, time + Math.Max(0, delay)));
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) RemoveComponent(c);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not permitted; destroy its GameObject.");
			} else if (obj is Component c) {
				RemoveComponent(c);
				c.go.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		static void RemoveComponent(Component c) {
			if (c.destroyed) return;
			if (c is MonoBehaviour b) {
				if (b.live) { b.live = false; Call(b, "OnDisable", null); }
				if (b.awoken) Call(b, "OnDestroy", null);
				StopCoroutines(b, x => true);
				invokes.RemoveAll(i => i.target == b);
				behaviours.Remove(b);
			}
			Physics2D.Forget(c);
			c.destroyed = true;
		}

		// --- messages ---

		internal static MethodInfo FindMethod(Type type, string name, int argCount) {
			var key = (type, name, argCount);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
			if (found == null && argCount == 1) found = FindMethod(type, name, 0);
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message on one script, as Unity does: private ones too; exceptions are logged.</summary>
		internal static bool Call(MonoBehaviour target, string name, object arg) {
			MethodInfo m = FindMethod(target.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			try {
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
				// Whatever the message, a method that returns IEnumerator starts a coroutine here;
				// Unity allows this for messages such as Start but reports an error for Update,
				// LateUpdate and FixedUpdate.
				if (result is IEnumerator routine) StartCoroutine(target, routine, null);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
			return true;
		}

		static void Report(Exception e) {
			Errors.Add(e);
			Debug.LogException(e);
		}

		internal static int SendMessageTo(GameObject go, string name, object arg) {
			int received = 0;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && Call(b, name, arg)) received++;
			return received;
		}

		static void CallOnLive(string name, Func<MonoBehaviour, bool> filter = null) {
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.live && b.started && !b.destroyed && (filter == null || filter(b))) Call(b, name, null);
		}

		// --- frames ---

		/// <summary>Runs one frame.</summary>
		public static void Step() {
			frameCount++;
			// Every frame lasts exactly FrameTime unscaled seconds; Unity measures the real time
			// each frame took.
			unscaledDeltaTime = FrameTime;
			deltaTime = FrameTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
			Input.BeginFrame();

			RunStarts();
			fixedAccumulator += deltaTime;
			while (fixedAccumulator >= fixedDeltaTime - 1e-6f && fixedDeltaTime > 0) {
				fixedAccumulator -= fixedDeltaTime;
				fixedTime += fixedDeltaTime;
				inFixedStep = true;
				CallOnLive("FixedUpdate");
				Physics2D.Simulate(fixedDeltaTime);
				ResumeCoroutines(c => c.waitingOn is WaitForFixedUpdate);
				inFixedStep = false;
			}

			Input.SendMouseMessages();
			RunStarts();
			CallOnLive("Update");
			ResumeCoroutines(c => c.waitingOn == null || (c.waitingOn is WaitForSeconds && time >= c.resumeAt)
				|| (c.waitingOn is Coroutine other && other.done) || (c.waitingOn is AsyncOperation op && op.isDone));
			RunInvokes();
			CallOnLive("LateUpdate");
			// OnGUI is called once per frame here; Unity calls it once for each GUI event, so
			// usually several times a frame.
			CallOnLive("OnGUI");
			ResumeCoroutines(c => c.waitingOn is WaitForEndOfFrame);

			foreach (var d in destroyQueue.Where(d => d.time <= time).ToList()) {
				destroyQueue.Remove(d);
				DestroyNow(d.target);
			}
			if (pendingScene.HasValue) {
				int index = pendingScene.Value;
				pendingScene = null;
				LoadSceneNow(index);
			}
		}

		/// <summary>Runs frames.</summary>
		public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }

		/// <summary>Runs frames until this many unscaled seconds have passed.</summary>
		public static void Seconds(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4))); }

		static void RunStarts() {
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.live && !b.started && !b.destroyed) {
					b.started = true;
					Call(b, "Start", null);
				}
		}

		static void RunInvokes() {
			foreach (InvokeEntry i in invokes.OrderBy(i => i.time).ToList()) {
				if (i.time > time || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				// As in Unity, an Invoke still comes on a deactivated object (coroutines stop, Invokes don't).
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (!Call(i.target, i.method, null))
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat) {
			invokes.Add(new InvokeEntry { target = b, method = method, time = time + delay, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.target == b && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour b, string method) => invokes.Any(i => i.target == b && (method == null || i.method == method));

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) {
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void ResumeCoroutines(Func<Coroutine, bool> due) {
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && coroutines.Contains(c) && due(c)) Advance(c);
		}

		static void Advance(Coroutine c) {
			while (c.stack.Count > 0) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Report(e);
					more = false;
					c.stack.Clear();
				}
				if (c.done) return;
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitingOn = y is YieldInstruction ? y : null; // any other value (yield return 0) waits one frame, as in Unity
				if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		// --- scenes ---

		/// <summary>The build's scenes, in build order (index 0 first).</summary>
		public static void RegisterScenes(params string[] names) { scenes.Clear(); scenes.AddRange(names); }
		/// <summary>What makes a scene's objects when it loads (the scene file's part).</summary>
		public static void RegisterSceneBuilder(string sceneName, Action build) { sceneBuilders[sceneName] = build; }
		internal static int SceneCount => scenes.Count;
		internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index] : "";
		internal static int SceneIndex(string name) => scenes.IndexOf(name);

		internal static AsyncOperation RequestLoad(int index) {
			if (index < 0 || index >= scenes.Count) {
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return new AsyncOperation { isDone = true };
			}
			pendingScene = index;
			return pendingOperation = new AsyncOperation();
		}

		static void LoadSceneNow(int index) {
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.isAsset).ToList())
				DestroyNow(go);
			destroyQueue.RemoveAll(d => d.target.destroyed);
			loadedLevel = index;
			levelLoadTime = time;
			if (pendingOperation != null) pendingOperation.isDone = true;
			pendingOperation = null;
			if (sceneBuilders.TryGetValue(scenes[index], out Action build)) build();
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.live && !b.destroyed) Call(b, "OnLevelWasLoaded", index);
			SceneLoaded?.Invoke(scenes[index]);
		}

		/// <summary>Raised after a scene has loaded, with its name.</summary>
		public static event Action<string> SceneLoaded;

		// --- reset ---

		/// <summary>Destroys every object and starts time, input, random numbers and the scene list anew (between tests).</summary>
		public static void Reset() {
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			scenes.Clear(); sceneBuilders.Clear(); Errors.Clear();
			SceneLoaded = null;
			pendingScene = null;
			pendingOperation = null;
			time = unscaledTime = deltaTime = unscaledDeltaTime = levelLoadTime = fixedTime = fixedAccumulator = 0;
			fixedDeltaTime = 0.02f; timeScale = 1; frameCount = 0; loadedLevel = 0;
			FrameTime = 1f / 60f;
			Input.Reset();
			Physics2D.Reset();
			Random.Reset();
			Application.Reset();
			PlayerPrefs.Reload();
		}
	}
}
