/*
 * Finds Fabric EventListener components by event name under the Fabric EventManager and caches
 * them. GetEventListener returns null when no EventManager exists. Otherwise it checks the cache
 * of the instance set in Start, then searches the manager's hierarchy depth first. Whatever the
 * search returns, null included, is stored under that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class FabricEventAccessor : MonoBehaviour {
		private Dictionary<string, Fabric.EventListener> eventListeners;
		private static FabricEventAccessor instance;

		void Start () {
				instance = this;
				eventListeners = new Dictionary<string, Fabric.EventListener>();
		}

		public static Fabric.EventListener GetEventListener (string eventName) {
				Fabric.EventManager eventManager = Fabric.EventManager.Instance;
				if (!eventManager) {
						return null;
				}

				Fabric.EventListener eventListener = null;

				if (instance) {
						eventListener = instance.GetRegisteredEventListener(eventName);
				}
				// A cached null counts as a miss, so a name that is never found is searched again
				// on every call.
				if (eventListener) {
						return eventListener;
				}

				eventListener = FindEventListener(eventManager.transform, eventName);
				if (instance) {
						instance.RegisterEventListener(eventName, eventListener);
				}

				return eventListener;
		}

		public Fabric.EventListener GetRegisteredEventListener (string eventName) {
				if (!eventListeners.ContainsKey(eventName)) {
						return null;
				}

				return eventListeners[eventName];
		}

		public void RegisterEventListener (string eventName, Fabric.EventListener eventListener) {
				eventListeners[eventName] = eventListener;
		}

		private static Fabric.EventListener FindEventListener (Transform target, string eventName) {
				Fabric.EventListener result = null;

				foreach (Transform child in target) {
						result = FindEventListener(child, eventName);
						if (result) {
								break;
						}
				}
				// A listener on the target itself replaces any match found among its descendants.
				Fabric.EventListener eventListener = target.GetComponent<Fabric.EventListener>();
				if (eventListener && eventListener._eventName == eventName) {
						result = eventListener;
				}

				return result;
		}
}
