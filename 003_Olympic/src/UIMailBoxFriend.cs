/*
 * Shows friend mail bundles in a recycling scroll list. Play and Refresh rebuild it with one row
 * per bundle. Each row gets its bundle plus Refresh, so a row's server response rebuilds the list
 * and is then passed to the callback given to Play.
 */
using System;
using GarmeLia.Common;
using UnityEngine;
using I2.Loc;

public class UIMailBoxFriend : MonoBehaviourObject
{
    // Scroll
    public UIWrapContentsList uiWrapContentsList;
    private Action<BaseNotify> onRefresh = null;

    void Awake()
    {


        uiWrapContentsList.onMakeObject = OnMake;
        uiWrapContentsList.onUpdateSlot = OnUpdateSlot;
    }

    public void Play(Action<BaseNotify> _onRefresh)
    {
        _gameObject.SetActive(true);

        onRefresh = _onRefresh;

        uiWrapContentsList.AllDelete();
        uiWrapContentsList.Play(MailBoxManager.Instance.FriendMailCount);
    }

    public void Refresh(BaseNotify notify)
    {
        uiWrapContentsList.AllDelete();
        uiWrapContentsList.Play(MailBoxManager.Instance.FriendMailCount);

        if (onRefresh != null)
            onRefresh(notify);
    }

    public void Stop()
    {
        _gameObject.SetActive(false);
    }

    private void OnMake(GameObject _objectSlot)
    {
    }

    private void OnUpdateSlot(GameObject _objectSlot, int _index, bool _isUpdate)
    {
        UIMailBoxFriendSlot _slot = _objectSlot.GetComponent<UIMailBoxFriendSlot>();
        // The index is a bundle index, and it stays in range because the list was sized from
        // FriendMailCount.
        _slot.Play(MailBoxManager.Instance.FriendMailList[_index], Refresh);
    }
}
