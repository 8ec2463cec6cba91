/*
 * Switches the map between two sections. Activate plays this button's sound and asks
 * MapSectionOpener to open one object and close the other. It then hides this button and shows its
 * counterpart, so a pair of buttons alternates. With startInvisible set, the button starts hidden.
 */
using UnityEngine;

public class MapSectionChangerButton : MonoBehaviour
{
	public GameObject openingObject;
	public GameObject closingObject;
	public MapSectionOpener mapSectionOpener;
	public MapSectionChangerButton counterPart;
	public Animator animator;
	public bool startInvisible;
	public string soundEvent;
	
	private void Start()
	{
		if(startInvisible)
		{
			animator.SetBool("Disappear", true);
		}
	}
	
	public void Activate()
	{
		SoundManager.PlayParentedSound(soundEvent, gameObject);
		mapSectionOpener.Activate(openingObject, closingObject);
		animator.SetBool("Disappear", true);
		if(counterPart)
		{
			counterPart.Appear();
		}
	}
	
	public void Appear()
	{
		animator.SetBool("Disappear", false);
	}
}
