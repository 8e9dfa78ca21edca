/*
 * Versus popup. Awake caches its clip names in clip order, each show plays clip 0 and starts a
 * coroutine timed to that clip's length, and OK closes it through UIPopupPanelManager.
 */
using UnityEngine;
using System.Collections;

public class UIPopupPanelIngameVs : UIPopupPanel
{

    public UIIngameVsProfile profilePlayer;

    public UIIngameVsProfile profileNpc;

    public UILabel labelHead;
    public UILabel labelMission;
    public UILabel labelSubMission;

    public GameObject btnOk;

    string[] m_animationName;

    /// <summary>
    /// Makes PlayAnim skip replaying the current clip; OnIn resets it to -1 so clip 0 plays again
    /// on every show.
    /// </summary>
    int m_lastIndex = -1;

    void Awake()
    {
        // Assigns with = rather than +=, replacing any other click handler on btnOk.
        UIEventListener.Get(btnOk).onClick = OnClickFunc;

        m_animationName = new string[AnimationObject.GetClipCount()];

        int index = 0;
        foreach (AnimationState state in AnimationObject)
        {
            m_animationName[index++] = state.name;
        }
    }

    protected override void OnIn(bool isFirstCall)
    {
        UpdateInfo();
        m_lastIndex = -1;
        PlayAnim(0);
        StartCoroutine(UpdateVS());
    }

    private void UpdateInfo()
    {

    }

    IEnumerator UpdateVS()
    {
        // Waits for the length of clip 0.
        yield return new WaitForSeconds(GetAnimTime(0));
    }

    void PlayAnim(int type)
    {
        if (m_lastIndex == type)
            return;

        m_lastIndex = type;

        Utility.PlayAnimation(AnimationObject, m_animationName[type], false);
    }

    float GetAnimTime(int type)
    {
        return AnimationObject.GetClip(m_animationName[type]).length;
    }

    void OnClickFunc(GameObject go)
    {
        if(btnOk == go)
        {
            UIPopupPanelManager.Stop(this);
        }
    }
}
