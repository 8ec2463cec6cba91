/*
 * Finds shadow-bug map positions for moving from one level to the next. Sequences are scanned in
 * order: the one holding previousLevel gives start, and the one holding previousLevel + 1 gives
 * target. The scan ends at the first target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SequenceManager : MonoBehaviour 
{
	public List<LegacySequence> sequences;
	public ScrollAnimations scrollAnimations;
	public GameObject sprites;
	
	public ShadowBugPositions GetShadowBugPositions(int previousLevel)
	{
		Transform start = null, target = null;

		int nextLevel = previousLevel + 1;

		bool found = false;

		for (int i = 0; i < sequences.Count; ++i)
		{
			LegacySequence sequence = sequences[i];
			for (int j = 0; j < sequence.levels.Length; ++j)
			{
				Level level = sequence.levels[j];
				// A later match for previousLevel overwrites start; either result stays null if
				// its level is absent.
				if (level.levelNumber == previousLevel) start = sequence.shadowBugPosition;
				else if (level.levelNumber == nextLevel)
				{
					target = sequence.shadowBugPosition;
					found = true;
					break;
				}
			}
			if (found) break;
		}

		return new ShadowBugPositions(start, target);
	}
}

public class ShadowBugPositions
{
	public Transform start, target;
	public ShadowBugPositions(Transform startPosition, Transform targetPosition)
	{
		start = startPosition;
		target = targetPosition;
	}
	public override string ToString ()
	{
		// Reads name on both positions, so both must be set.
		return start.name + " --> " + target.name;
	}
}
