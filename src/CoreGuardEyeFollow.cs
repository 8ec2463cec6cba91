/*
 * Keeps an eye on a circle of the given radius around center, on the side facing the player. Each
 * step it eases toward that point and points its up axis at the player.
 */
using UnityEngine;
using System.Collections;

public class CoreGuardEyeFollow : MonoBehaviour{
	public float radius;
	public float speed;
	public Transform center;
	private Ninja ninja;

	void Start(){
		ninja=GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}

	void FixedUpdate(){
		Vector3 normalizedNormal=(ninja.transform.position-center.position).normalized;
		Vector3 targetPosition=center.position+normalizedNormal*radius;
		transform.position=Vector3.Lerp(transform.position,targetPosition,speed*Time.fixedDeltaTime);
		transform.up=normalizedNormal;
	}
}
