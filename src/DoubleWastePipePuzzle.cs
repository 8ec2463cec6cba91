/*
 * Tracks two pipe-rotation flags toggled by signals and advances through three modes. From start,
 * rotating the first pipe solves stage one. After that, having the first pipe unrotated and the
 * second rotated solves stage two. Each stage activates its part once.
 */
using UnityEngine;

public class DoubleWastePipePuzzle : MonoBehaviour {
	public DoubleWastePipePuzzlePart partOne;
	public DoubleWastePipePuzzlePart partTwo;

	bool firstRotated;
	bool secondRotated;

	enum Mode {start,firstSolved,bothSolved};
	Mode mode = Mode.start;

	[Signal]
	void RotateFirstPipe() {
		firstRotated = !firstRotated;
		CheckPipePositions ();
	}

	[Signal]
	void RotateSecondPipe() {
		secondRotated = !secondRotated;
		CheckPipePositions();
	}

	void CheckPipePositions() {
		// Clearing both parts' pending animator triggers first stops a stale Start or Stop from
		// playing after this recheck.
		partOne.ResetTriggers ();
		partTwo.ResetTriggers ();

		if (firstRotated && secondRotated) {
			partTwo.DeactivateWastefall ();
		}

		if (mode == Mode.firstSolved || mode == Mode.bothSolved) {
			if (firstRotated) {
				partOne.ActivateWasteFallWithDelay();
			}
		}

		if (mode == Mode.bothSolved) {
			if (!firstRotated && secondRotated) {
				partTwo.ActivateWasteFallWithDelay();
			}
		}

		if (mode == Mode.bothSolved) {
			return;
		}

		bool check = false;
		if (mode == Mode.start) {
			check = firstRotated;
		} else {
			check = !firstRotated && secondRotated;
		}
		if (check) {
			ActivateSolution ();
		}


	}

	void ActivateSolution()  {
		if (mode == Mode.start) {
			partOne.Activate();
			mode = Mode.firstSolved;
		} else {
			partTwo.Activate();
			mode = Mode.bothSolved;
		}
	}
}
