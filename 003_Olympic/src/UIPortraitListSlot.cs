/*
 * One selectable portrait in a list. Play loads the profile image for an index, remembers that
 * index and shows the selection marker when it equals the selected index. A click reports the
 * stored index through onEventClicked.
 */
using UnityEngine;
using System;

public class UIPortraitListSlot : MonoBehaviour
{
    [SerializeField]
    UITexture m_texPortrait;

    [SerializeField]
    UISprite m_spriteCurrentImg;

    public int ProfileIndex
    {
        get
        {
            return m_profileIndex;
        }
    }

    /// <summary>
    /// onEventClicked = ProfileIconIndex
    /// </summary>
    public Action<int> onEventClicked;

    int m_profileIndex = 0;

    void Awake()
    {
        // Hooked on the slot's own object. The handler reports the index stored by the latest
        // Play, which is 0 before any call.
        UIEventListener.Get(gameObject).onClick += OnClickFunction;
    }

    public void Play(int index, int selectIndex)
    {
        m_texPortrait.mainTexture = AssetBundleManager.Instance.GetProfileImage(index);
        m_profileIndex = index;
        Select(index == selectIndex);
    }

    public void Select(bool isSelect)
    {
        m_spriteCurrentImg.gameObject.SetActive(isSelect);
    }

    void OnClickFunction(GameObject go)
    {
        if (onEventClicked != null)
        {
            onEventClicked(m_profileIndex);
        }
    }
}
