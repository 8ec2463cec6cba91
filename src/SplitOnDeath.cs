/*
 * Breaks a sprite rig into flying pieces: Start records every sprite-bearing transform with its
 * original parent and schedules Activate after 95% of activationDelay. Activate unparents each
 * piece, pushes it with a random force alternating left and right, spins it, gives it a smaller
 * collider and collision handling, then destroys the root after pieceLifeTime. Deactivate
 * reattaches pieces using the recorded parents.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplitOnDeath : MonoBehaviour 
{
	public Transform frightenedTorso;
	
	static float pieceLifeTime = 10f;
	static float rollSpeed = 400f;
	
	static float colliderSize = 0.8f;
	static float delayFactor = 0.95f;
	static float pieceFadeSpeed = 1f;
	
	static float minForceX = 250f;
	static float minForceY = 0f;
		
	static float maxForceX = 500f;
	static float maxForceY = 500f;
	
	public Transform deathSound;
	public Transform meatCollisionSound;
	
	public float activationDelay;
	
	private Dictionary<Transform,Transform> bodyPartParents;
	
	private Animator animator;
	
	void Start () 
	{			
		Invoke("Activate", activationDelay * delayFactor);
		bodyPartParents = new Dictionary<Transform, Transform>();
		AddBodyParts(transform);
		animator = GetComponent<Animator>();
	}
	
	private int xDirection = 1;
	
	private void AddBodyParts(Transform target)
	{
		// Children are visited before the target, and the root itself is included if it has a
		// SpriteRenderer.
		foreach(Transform child in target)
		{
			AddBodyParts(child);
		}
		
		if(target.GetComponent<SpriteRenderer>())
		{
			bodyPartParents[target] = target.parent;
		}
	}
	
	private void Activate()
	{
		if(animator)
		{
			animator.enabled = false;
		}
		
		// Picks the first piece's side at random; the flip below alternates every later piece.
		if(Random.Range(0,2) > 0)

		{
			xDirection *= -1;
		}
		
		foreach(KeyValuePair<Transform, Transform> keyvalue in bodyPartParents)
		{
			Transform part = keyvalue.Key;
			
			part.parent = null;
			
			Rigidbody2D rigidbody = part.GetComponent<Rigidbody2D>();
			
			if(!rigidbody)
			{
				rigidbody = part.gameObject.AddComponent<Rigidbody2D>();
			}
			
			float forceX = Random.Range(minForceX, maxForceX) * xDirection;
			float forceY = Random.Range(minForceY, maxForceY);
			
			rigidbody.AddForce(forceX * Vector3.right + forceY * Vector3.up);
			
			xDirection *= -1;
			
			BoxCollider2D collider = part.gameObject.AddComponent<BoxCollider2D>();
			// E.g. a 1 by 1 collider becomes 0.8 by 0.8.
			collider.size *= colliderSize;
			
			part.gameObject.layer = LayerMask.NameToLayer( "Hit Floor" );
			
			Roller roller = part.gameObject.AddComponent<Roller>();
			// Uses xDirection after the flip, so each piece spins opposite to the sign of its own
			// push.
			roller.rotation = Vector3.forward * xDirection * rollSpeed;
			roller.disableOnImpact = true;
			
			// The torso sprite is hidden and an instance of frightenedTorso, parented to the
			// piece, is shown in its place.
			if (frightenedTorso && part.name.ToLower().Contains("torso"))
			{
				Transform newTorso = Instantiate (frightenedTorso, part.position,part.rotation) as Transform;
				newTorso.parent = part;
				
				part.GetComponent<SpriteRenderer>().enabled = false;
			}
			
			AddBodyPartCollision(part.gameObject);
		}
		
		Destroy(gameObject, pieceLifeTime);
	}
	
	private void Deactivate()
	{		
		foreach(KeyValuePair<Transform, Transform> keyvalue in bodyPartParents)
		{
			keyvalue.Key.GetComponent<Rigidbody2D>().isKinematic = true;
			
			SpriteRenderer renderer = keyvalue.Key.GetComponent<SpriteRenderer>();
			
			// Sets alpha back to 1 while keeping the piece's colour.
			renderer.color = new Color(renderer.color.r,renderer.color.g,renderer.color.b,1);
			
			keyvalue.Key.parent = keyvalue.Value;
		}
		
		if(animator)
		{
			animator.enabled = true;
		}
	}
	
	private void AddBodyPartCollision(GameObject target)
	{
		BodyPartCollision collision = target.AddComponent<BodyPartCollision>();
		collision.fadeSpeed = pieceFadeSpeed;
	}
	
	private void AddChildren(Transform target, List<Transform> children)
	{
		foreach(Transform child in target)
		{
			AddChildren(child, children);
		}
		
		if(target.GetComponent<SpriteRenderer>())
			children.Add(target);
	}
}
