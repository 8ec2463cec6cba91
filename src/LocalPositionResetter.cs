using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Remembers where everything below this object sits in its parent when it wakes, and puts it all
/// back on ResetLocals. The object itself is left where it is.
/// </summary>
public class LocalPositionResetter : MonoBehaviour
{
	private List<Transform> descendants;
	private List<Vector3> localPositions;
	private List<Quaternion> localRotations;

	void Awake ()
	{
		descendants = new List<Transform>();
		localPositions = new List<Vector3>();
		localRotations = new List<Quaternion>();

		foreach (Transform descendant in GetComponentsInChildren<Transform>())
		{
			if (descendant == transform)
				continue;

			descendants.Add(descendant);
			localPositions.Add(descendant.localPosition);
			localRotations.Add(descendant.localRotation);
		}
	}

	public void ResetLocals ()
	{
		for (int i = 0; i < descendants.Count; i++)
		{
			if (!descendants[i])
				continue;

			descendants[i].localPosition = localPositions[i];
			descendants[i].localRotation = localRotations[i];
		}
	}
}
