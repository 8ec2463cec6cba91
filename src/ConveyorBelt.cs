/*
 * Each physics step sets the Rigidbody2D back by one step's travel along its right axis, then
 * calls MovePosition to go forward the same amount, for zero net displacement.
 */
using UnityEngine;

public class ConveyorBelt : MonoBehaviour {
	public float speed = 2;
   

    void FixedUpdate() {
        Vector2 dir = new Vector2(transform.right.x, transform.right.y);
        GetComponent<Rigidbody2D>().position -= dir * speed * Time.fixedDeltaTime;
        GetComponent<Rigidbody2D>().MovePosition(GetComponent<Rigidbody2D>().position + dir * speed * Time.fixedDeltaTime);
    }

	[Signal]
	void Disable() {
		enabled = false;
	}
}
