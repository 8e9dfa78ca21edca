/*
 * Base class for a timed item box. Play opens it until CommonDefine.item_box_livetime past the
 * given time, and UpdateTime closes it once that moment has passed, so both must be given the same
 * clock. Subclasses supply their own behavior through OnPlay, OnStop and, optionally,
 * OnUpdateTime. DoItem hands the stored item type to the ItemManager given in Init and plays the
 * sound.
 */
using UnityEngine;
using Olympic.Common;

public abstract class ItemBoxBase : MonoBehaviourObject
{
    /// <summary>
    ///  아이템 상자동작한 사운드
    /// </summary>
    public AudioClip doItemAudioClip;
    bool m_isPlay;
    float m_fStopTime;
    CommonDefine.ItemBoxItemType m_itemType;
    ItemManager m_itemManager;

    public void Init(ItemManager itemManager)
    {
        m_itemManager = itemManager;
    }
    public void Play(float currentTime)
    {
        m_isPlay = true;
        m_fStopTime = currentTime + CommonDefine.item_box_livetime;
        OnPlay();
    }
    public void Stop()
    {
        m_isPlay = false;
        OnStop();
    }
    public void UpdateTime(float currentTime)
    {
        //지속시간 5초 OnUpdateTime
        if (m_isPlay && m_fStopTime < currentTime)
        {
            // Because Stop clears m_isPlay, expiry fires only once. OnUpdateTime below still runs
            // on every call, whether or not the box is playing.
            Stop();
        }

        OnUpdateTime(currentTime);
    }
    public void SetItemType(CommonDefine.ItemBoxItemType itemType)
    {
        m_itemType = itemType;
    }
    public void DoItem()
    {
        if (m_itemManager != null)
        {
            m_itemManager.DoItem(m_itemType);
        }
        if (doItemAudioClip != null)
        {
            AudioManager.Instance.PlayAudioClip(doItemAudioClip);
        }
    }

    public bool is_play()
    {
        return m_isPlay;
    }

    #region Property

    public CommonDefine.ItemBoxItemType ItemType
    {
        get
        {
            return m_itemType;
        }
    }

    #endregion

    #region Virtual

    virtual protected void OnUpdateTime(float currentTime)
    {

    }

    #endregion

    protected abstract void OnPlay();
    protected abstract void OnStop();
}
