/*
 * At Start, hides the target record button if its image currently shows the record sprite; without
 * a target nothing happens.
 */
using UnityEngine;

public class ScoreScreenRecordButton : MonoBehaviour {

    public ReplayKitRecordButton targetButton;

	void Start ()
    {
        HandleButtonDisabling();
    }

    void HandleButtonDisabling()
    {
        if(targetButton)
        {
            if(targetButton.buttonImage.sprite == targetButton.recSprite)
            {
                targetButton.gameObject.SetActive(false);
            }
        }
    }
}
