// Stand-in for UnitySocial's events: listeners are called only when Invoke is called (by a test; there is no service).
using System;
using System.Collections.Generic;

namespace UnitySocial {
	public class SocialEvent {
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action listener) { listeners.Add(listener); }
		public void RemoveListener(Action listener) { listeners.Remove(listener); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke() {
			foreach (Action listener in listeners.ToArray()) listener();
		}
	}

	public class SocialEvent<T> {
		readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> listener) { listeners.Add(listener); }
		public void RemoveListener(Action<T> listener) { listeners.Remove(listener); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke(T value) {
			foreach (Action<T> listener in listeners.ToArray()) listener(value);
		}
	}
}
