/*
 * Toggles sound-effect mute in both SoundManager and InfiniteDataManager, then shows the on or off
 * sprite based on SoundManager.SoundEffectsMuted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXButton : MonoBehaviour
{
	public Image image;
	
	public Sprite soundsOnButton;
    public Sprite soundsOffButton;


    private void Awake()
    {
        SetSprite();
    }

    public void ToggleMute()
    {
        SoundManager.ToggleSounds();
        InfiniteDataManager.ToggleSFXMute();
        SetSprite();
    }

    private void SetSprite()
    {
        image.sprite = SoundManager.SoundEffectsMuted ? soundsOffButton : soundsOnButton;
    }
}
