/*
 * Removes its own GameObject in Awake, so no record button appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class ReplayKitRecordButton : MonoBehaviour
{
    public Image buttonImage;

    public Sprite recSprite;

    public Sprite stopSprite;

    [Tooltip("Max time the ReplayKit will allow the video to save to Disk"), SerializeField]
    private float replayKitTimeOut = 5;

    private float lockTime;

    private bool previewLock;

    void Awake()
    {
        //No need to be in standalone
        Destroy(gameObject);
    }
}
