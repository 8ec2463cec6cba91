/*
 * Toggles music mute in both SoundManager and InfiniteDataManager, then shows the on or off sprite
 * based on SoundManager.MusicMuted.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    public Image image;

    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    private void Awake()
    {
        SetSprite();
    }

    public void ToggleMute()
    {
        SoundManager.ToggleMusic();
        InfiniteDataManager.ToggleMusicMute();
        SetSprite();
    }

    private void SetSprite()
    {
        image.sprite = SoundManager.MusicMuted ? musicOffSprite : musicOnSprite;
    }
}
