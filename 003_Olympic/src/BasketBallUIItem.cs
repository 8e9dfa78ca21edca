/*
 * Shows one item icon at a time. The item type maps to an index that selects both the object to
 * activate and the animation clip to play, and the previously shown object is hidden.
 */
using UnityEngine;

public class BasketBallUIItem : MonoBehaviour
{
    public GameObject[] itemObjects;
    public string[] itemObjectAnimation;

    int m_lastIdx;

    // Use this for initialization
    void Awake()
    {
        // -1 means nothing has been shown yet, so the first Play hides nothing.
        m_lastIdx = -1;
    }

    public void Play(CommonDefine.ItemBoxItemType itemType)
    {
        int idx = CommonDefine.ItemBoxItemTypeToIndex(itemType);
        if (0 <= m_lastIdx)
            itemObjects[m_lastIdx].SetActive(false);

        itemObjects[idx].SetActive(true);
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play(itemObjectAnimation[idx]);

        m_lastIdx = idx;
    }
}
