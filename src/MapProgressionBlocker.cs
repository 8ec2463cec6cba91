/*
 * Limits how far the map can scroll based on the highest passed level. Activate takes the first
 * entry in infos whose highestAllowedLevel exceeds that level, resizes the scroll area to the
 * entry's width and moves the end marker and the blocker to its target. If an unlock is pending
 * and the previous entry's limit equals the passed level exactly, the earlier blocker splits into
 * pieces after unlockDelay. Shortly after that, the pieces are parented to the scroll area.
 */
using System;
using UnityEngine;

public class MapProgressionBlocker : MonoBehaviour
{
    public ProgressionBlockerInfo[] infos;
    public RectTransform scrollTransform;
    public Transform scrollContent;
    public Transform scrollEndHack;
    public Transform progressionTurd;
    public SplitToPieces unlockTurdPieces;
    public float unlockDelay;

    private Transform target;

    public void Activate(int highestPassedLevel, bool unlock)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            ProgressionBlockerInfo info = infos[i];

            if (highestPassedLevel < info.highestAllowedLevel)
            {
                // The content is detached while the width changes, so the resize does not move it,
                // and is then reattached.
                scrollContent.parent = null;
                scrollTransform.sizeDelta = new Vector2(info.scrollTransformWidth, scrollTransform.sizeDelta.y);
                scrollContent.parent = scrollTransform.transform;

                scrollEndHack.position = info.target.position;
                progressionTurd.position = info.target.position;
                if(unlock && i > 0)
                {
					ProgressionBlockerInfo prevInfo = infos[i-1];
					if(prevInfo.highestAllowedLevel == highestPassedLevel)
					{
						unlockTurdPieces.transform.position = prevInfo.target.position;
						unlockTurdPieces.Activate(unlockDelay);
						Invoke("ParentTurdPieces", unlockDelay + 0.1f);
					}
                }
                break;
            }
        }
    }
    
	private void ParentTurdPieces()
	{
		for(int i = 0; i < unlockTurdPieces.bodyParts.Count; i++)
		{
			unlockTurdPieces.bodyParts[i].transform.parent = scrollTransform.transform;
		}
	}
}

[System.Serializable]
public class ProgressionBlockerInfo
{
    public int highestAllowedLevel;
    public float scrollTransformWidth;
    public Transform target;
}
