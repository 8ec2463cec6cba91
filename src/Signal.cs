/*
 * A serializable reference to a method on a target GameObject, called through SendMessage. It can
 * pass one argument, whose type name is checked against argType.
 */
using UnityEngine;

using System;

[System.Serializable]
public class Signal {
	public GameObject target;
	public string method;
	public string argType;

	public Signal() {
	}

	public Signal(System.Type argType) {
		this.argType = argType.FullName;
	}

	public void Invoke() {
		if (target != null && !string.IsNullOrEmpty(method)) {
			target.SendMessage(method, SendMessageOptions.RequireReceiver);
		}
	}

	public void Invoke(object value) {
		if (argType != null) {
			if (target != null && !string.IsNullOrEmpty(method)) {
				// Full type names are compared exactly, so a subclass of the expected type is
				// rejected.
				if (argType.Equals(value.GetType().FullName)) {
					target.SendMessage(method, value, SendMessageOptions.RequireReceiver);
				} else {
					Debug.LogError("Incorrect parameter type, expected [" + argType + "], got [" + value.GetType().FullName + "].");
				}
			}
		} else {
			Invoke();
		}
	}
}
