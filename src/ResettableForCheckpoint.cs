using UnityEngine;

/// <summary>
/// Anything in a level that returns to its start state when the ninja respawns at a checkpoint.
/// ResetterForCheckpoint finds the behaviours that implement it; they need not register.
/// </summary>
public interface ResettableForCheckpoint
{
	void ResetForCheckpoint();
}
