using UnityEngine;

/// <summary>
/// A part of a level piece that sets itself up each time the generator places the piece.
/// </summary>
public class LevelElement : MonoBehaviour
{
	public virtual void Activate()
	{
	}
}
