/*
 * Replaces the shader on this renderer's own material instance when the object wakes.
 */
using UnityEngine;

public class WasteMaterialChanger : MonoBehaviour
{
	public Shader shader;

	void Awake ()
	{
		Renderer r = GetComponent<Renderer> ();
		r.material.shader = shader;
	}
}
