/*
 * Moves map pieces above or below a cover by changing their sorting order. While closing, each
 * piece whose insideX the inside marker has passed goes to coverLayer. While opening, each piece
 * whose outsideX the outside marker has passed returns to its original order. Which direction
 * counts as passed depends on the side found in Start. The state is set by other code or by debug
 * keyboard movement.
 */
using UnityEngine;

public class MapPieceHider : MonoBehaviour {

	public enum State { idle, closing, opening }
	public MapPiece[] mapPieces;
	public Transform inside;
	public Transform outside;
	public int coverLayer = 6;
	public float debugSpeed = 1;
	
	private bool leftSide = true;
	private State state;
	public bool debugMovement;
	
	public State CurrentState {
		get {
			return state;
		}
	}
	
	private LegacySequence sequence;

	private void Start() {
		// When the outside marker is right of the first piece, the pieces count as the right side,
		// which flips every comparison.
		if (outside.position.x > mapPieces[0].transform.position.x)
			leftSide = false;
	}
	
	public void SetState(State newState) {
		state = newState;
	}
	
	/// <summary>
	/// Cycles idle, closing, opening, then back to idle.
	/// </summary>
	public State NextState() {
		if (state == State.opening)
			state = State.idle;
		else
			state++;
	
		return state;
	}

	private void Update() {
		HandleHiding();
		
		if (!debugMovement)
			return;
		
		// Mirrors the input on the right side, so the same key state maps to closing on either
		// side.
		int sign = leftSide ? 1 : -1;
		float horizontal = Input.GetAxis("Horizontal") * sign;
		
		transform.position += Vector3.right * debugSpeed * Time.deltaTime * horizontal;
		
		if (horizontal == 0) {
			state = State.idle;
		} else if (horizontal > 0) {
			if (leftSide)
				state = State.closing;
			else
				state = State.opening;
		} else {
			if (leftSide)
				state = State.opening;
			else
				state = State.closing;
		}
	}
	
	private void HandleHiding() {
		if (state == State.idle)
			return;
		
		if (state == State.closing) {
			HandleClosing();
		} else {
			HandleOpening();
		}
	}
	
	private void HandleClosing() {
		for (int i = 0; i < mapPieces.Length; i++) {
			MapPiece piece = mapPieces[i];
			if (IsScrollPastInsidePoint(piece.insideX)) {
				piece.SetLayer(coverLayer);
			}
		}
	}
	
	private void HandleOpening() {
		for (int i = 0; i < mapPieces.Length; i++) {
			MapPiece piece = mapPieces[i];
			if (IsScrollPastOutsidePoint(piece.outsideX)) {
				piece.ResetLayer();
			}
		}
	}
	
	/// <summary>
	/// On the left side, the outside marker must be left of the piece's x; on the right side, it
	/// must be right of it.
	/// </summary>
	private bool IsScrollPastOutsidePoint(float xPosition) {
		if (leftSide) {
			return outside.position.x < xPosition;
		} else {
			return outside.position.x > xPosition;
		}
	}
	
	private bool IsScrollPastInsidePoint(float xPosition) {
		if (leftSide) {
			return inside.position.x > xPosition;
		} else {
			return inside.position.x < xPosition;
		}
	}
}
