/*
 * Parents target to the main camera at start so it follows the view.
 */
using UnityEngine;

public class AppearingTextTarget : MonoBehaviour 
{
	public Transform target;

	public InfiniteScoreText infiniteScoreText;

	// Use this for initialization
	void Start ()
	{
		target.parent = Camera.main.transform;
	}
}
