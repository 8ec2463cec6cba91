using UnityEngine;

/// <summary>
/// Writes uvOffset into one material's texture offset every frame.
/// </summary>
public class UVManipulator : MonoBehaviour
{
	// Which material in the array we should use, starts on 0
	public int materialIndex;

	// The property name of the texture to manipulate
	public string textureName = "_MainTex";

	// The offet values by which to adjust the UV map
	public Vector2 uvOffset = Vector2.zero;

	/// <summary>
	/// Runs in LateUpdate so the offset set by other scripts this frame is the one applied.
	/// </summary>
	void LateUpdate()
	{
		// If this renderer is disabled we won't glitch uv's on it.
		if (GetComponent<Renderer>().enabled == true)
		{
			// Apply the offset to the texture
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
 		}
	} 
}
