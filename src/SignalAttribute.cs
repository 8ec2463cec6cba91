/*
 * Attribute placed on signal-receiver methods, with an optional name.
 */
using UnityEngine;

using System;

public class SignalAttribute : System.Attribute {
	public string name;

	public SignalAttribute() {
	}

	public SignalAttribute(string name) {
		this.name = name;
	}
}
