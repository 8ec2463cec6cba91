// Stand-in for the Fabric audio middleware's EventManager: routes posted events to listeners; no sound.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric {
	public enum EventAction { StopAll, SetPitch, SetVolume }

	public class EventManager : MonoBehaviour {
		static EventManager instance;

		public static EventManager Instance {
			get {
				if (!instance) instance = FindObjectOfType<EventManager>();
				return instance;
			}
		}

		void Awake() {
			if (!instance) instance = this;
		}

		void OnDestroy() {
			if (instance == this) instance = null;
		}

		// Plays the event; true when a listener of that name took it.
		public bool PostEvent(string eventName) {
			return PostEvent(eventName, null);
		}

		public bool PostEvent(string eventName, GameObject parent) {
			List<AudioComponent> components;
			if (!Route(eventName, out components)) return false;
			foreach (AudioComponent component in components) component.Play(parent);
			return true;
		}

		public bool PostEvent(string eventName, EventAction action, object parameter) {
			return PostEvent(eventName, action, parameter, null);
		}

		// StopAll stops every play of the event (or only the parent's, when one is given); SetPitch and
		// SetVolume set the component's pitch or volume, which all its plays share.
		public bool PostEvent(string eventName, EventAction action, object parameter, GameObject parent) {
			List<AudioComponent> components;
			if (!Route(eventName, out components)) return false;
			foreach (AudioComponent component in components) {
				if (action == EventAction.StopAll) component.Stop(parent);
				else if (action == EventAction.SetPitch) component.Pitch = System.Convert.ToSingle(parameter);
				else if (action == EventAction.SetVolume) component.Volume = System.Convert.ToSingle(parameter);
			}
			return true;
		}

		// Keeps the value of a real-time parameter on the event's components.
		public bool SetParameter(string eventName, string parameterName, float value, GameObject parent) {
			List<AudioComponent> components;
			if (!Route(eventName, out components)) return false;
			foreach (AudioComponent component in components) component.Parameters[parameterName] = value;
			return true;
		}

		// The audio components under every active listener of that name in this manager's hierarchy.
		bool Route(string eventName, out List<AudioComponent> components) {
			components = new List<AudioComponent>();
			bool found = false;
			foreach (EventListener listener in GetComponentsInChildren<EventListener>()) {
				if (listener._eventName != eventName) continue;
				found = true;
				foreach (AudioComponent component in listener.GetComponentsInChildren<AudioComponent>())
					if (!components.Contains(component)) components.Add(component);
			}
			return found;
		}
	}
}
