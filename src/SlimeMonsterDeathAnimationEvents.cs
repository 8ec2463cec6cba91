/*
 * Callbacks for the death animation. Awake hides every particle system and the key. After that,
 * each call reveals the next particle system or splits the next object, in array order, and
 * EnableKey shows the key. The particle and splitter calls keep separate indices.
 */
using UnityEngine;

public class SlimeMonsterDeathAnimationEvents : MonoBehaviour
{
	public Splitter[] splitters;
	public ParticleSystem[] particleSystems;
	Animator animator;
	
	public GameObject keyObject;
	
	int splitterIndex;
	int particlesIndex;
	void Awake()
	{
		animator = GetComponent<Animator>();
		
		for (int i = 0; i < particleSystems.Length; i++)
		{
			particleSystems[i].gameObject.SetActive(false);
		}
		
		keyObject.SetActive(false);
	}
	
	public void EnableKey()
	{
		keyObject.SetActive(true);
	}
	
	public void EnableNextParticles()
	{
		// Calls past the end of the array log a warning and do nothing else.
		if (particlesIndex >= particleSystems.Length)
		{
			Debug.LogWarning("Particle System index too big.");
			return;
		}
		
		particleSystems[particlesIndex].gameObject.SetActive(true);
		particlesIndex++;
	}
	
	public void SplitNextObject()
	{
		// Same guard for splitters; the index only advances after a successful split.
		if (splitterIndex >= splitters.Length)
		{
			Debug.LogWarning("Split object index too big.");
			return;
		}
	
		Splitter splitter = splitters[splitterIndex];
		
		splitter.Split();
		
		splitterIndex++;
	}
}
