// Stand-in for Unity's UnityEngine.Object: names, identity, destruction (at the end of the frame),
// Instantiate (a deep clone of a hierarchy with its serialized fields, references remapped into the
// clone), DontDestroyOnLoad and the Find functions. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] int instanceId = ++nextId;
		static int nextId;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => instanceId;

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of whatever hierarchy the object is in. Unity applies
			// DontDestroyOnLoad only to root GameObjects, or to components on them, and warns for
			// any other object.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType(go)) found.Add(go);
					foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
				}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) => Clone(original, null, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, null, null, parent);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, null, null, parent);

		static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				// Makes a shallow copy of every field, serialized or not, so the copy shares the
				// original's arrays and lists. Unity copies only the serialized fields and clones
				// them deeply.
				Object copy = (Object)original.MemberwiseClone();
				copy.instanceId = ++nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
			clone.name = source.name + "(Clone)";
			if (parent != null) clone.transform.SetParent(parent, false);
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach (GameObject go in clone.transform.Hierarchy().Select(t => t.gameObject)) {
				go.isAsset = false;
				go.suspended = false;
				EngineHost.Register(go);
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) EngineHost.AddBehaviour(b);
			}
			EngineHost.Refresh(clone);
			return map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map) {
			GameObject go = GameObject.Suspended(source.name, source.transform.GetType());
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			source.transform.CopyLocalsTo(go.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.AttachSuspended(c.GetType());
			foreach (Transform child in source.transform)
				CloneHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!IsEngineType(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serialized(f.FieldType, IsEngineType(t))) continue;
					f.SetValue(to, CloneValue(f.GetValue(from), map, IsEngineType(t)));
				}
		}

		static bool Serialized(Type type, bool engine) {
			// Any struct passes here, while Unity serializes a custom struct only when it is
			// marked [Serializable]. Nested arrays and nested lists also pass here, though Unity
			// does not serialize them.
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType || typeof(Object).IsAssignableFrom(type)) return true;
			if (type.IsArray) return Serialized(type.GetElementType(), engine);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(type.GetGenericArguments()[0], engine);
			return engine || type.IsSerializable;
		}

		/// <summary>
		/// The copy keeps the value's runtime type, and a null stays null. Unity serializes by the
		/// declared field type and fills a null serializable class field with a new instance.
		/// </summary>
		static object CloneValue(object value, Dictionary<Object, Object> map, bool engine) {
			switch (value) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string _: return value;
				case Array array: {
					Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, engine), i);
					return copy;
				}
				case IList list when value.GetType().IsGenericType: {
					IList copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) copy.Add(CloneValue(item, map, engine));
					return copy;
				}
				case IDictionary dictionary: {
					IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
					foreach (DictionaryEntry e in dictionary) copy[e.Key] = CloneValue(e.Value, map, engine);
					return copy;
				}
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || type.IsValueType) return value;
			object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, instance, map);
			return instance;
		}
	}

	/// <summary>Marks a private field that Unity serializes (and Instantiate copies).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
