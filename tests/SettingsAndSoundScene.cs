using System.IO;
using System.Linq;
using Fabric;
using UnityEngine;

/// <summary>The parts that the settings, sound, tutorial and debug scenes hold, built and wired as the scenes hold them.</summary>
static class SettingsAndSoundScene {
	/// <summary>The Fabric audio hierarchy (kept across scenes, as Fabric keeps it): an effects group holding the level
	/// sounds group, and a music group; one listener with its audio component for each event ("Music/..." events go to the
	/// music group, "Level/..." to the level sounds).</summary>
	public static GameObject Audio(params string[] events) {
		var fabric = new GameObject("Fabric");
		Transform sfx = Child(fabric.transform, "SFX Group").transform, music = Child(fabric.transform, "Music Group").transform;
		Transform level = Child(sfx, "Level Sounds").transform;
		foreach (string e in events) {
			GameObject listener = new GameObject(e);
			listener.transform.SetParent(e.StartsWith("Music/") ? music : e.StartsWith("Level/") ? level : sfx);
			listener.AddComponent<EventListener>()._eventName = e;
			listener.AddComponent<AudioComponent>();
		}
		fabric.AddComponent<EventManager>();
		fabric.AddComponent<FabricDestroyer>();
		Object.DontDestroyOnLoad(fabric);
		return fabric;
	}

	static GameObject Child(Transform parent, string name) {
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.AddComponent<GroupComponent>();
		return go;
	}

	/// <summary>The audio component that plays an event.</summary>
	public static AudioComponent Sound(string eventName) =>
		EventManager.Instance.GetComponentsInChildren<EventListener>().First(l => l._eventName == eventName).GetComponent<AudioComponent>();

	/// <summary>The scene's sound manager, on an object of its own.</summary>
	public static SoundManager SoundManagerObject() => new GameObject("Sound Manager").AddComponent<SoundManager>();

	/// <summary>An object with a box collider (a trigger unless a body is given) at x, y.</summary>
	public static GameObject Box(string name, float x, float y, float size, Vector2? velocity = null) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		if (velocity.HasValue) {
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.gravityScale = 0;
			body.velocity = velocity.Value;
		} else go.GetComponent<BoxCollider2D>().isTrigger = true;
		return go;
	}

	/// <summary>A camera tagged MainCamera.</summary>
	public static Camera MainCamera() {
		var go = new GameObject("Main Camera") { tag = "MainCamera" };
		return go.AddComponent<Camera>();
	}
}
