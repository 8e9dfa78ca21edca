/*
 * Plays the effect for a picked item. The type maps to an index shared by itemAudioClip and
 * itemObjects, and the previous item's object and sound are stopped before the new one starts.
 */
using UnityEngine;

public class UIIngameItem : MonoBehaviour
{
    public UnityEngine.AudioClip[] itemAudioClip;
    public AnimationObject[] itemObjects;

    private int m_lastIdx = 0;
	
	// Use this for initialization
	void Awake()
    {
        // -1 marks that no item has played yet, so the first Play stops nothing.
        m_lastIdx = -1;
	}

    public void Play(CommonDefine.ItemBoxItemType itemType)
    {
        int index = CommonDefine.ItemBoxItemTypeToIndex(itemType);

        if (m_lastIdx >= 0)
        {
            if (itemObjects[m_lastIdx] != null)
                itemObjects[m_lastIdx].SetActive(false);

            AudioManager.Instance.StopAudioClip(itemAudioClip[m_lastIdx]);
        }
        
        AudioManager.Instance.PlayAudioClip(itemAudioClip[index]);
        if (itemObjects[index] != null)
            itemObjects[index].PlayAnimation();

        m_lastIdx = index;
    }
}
