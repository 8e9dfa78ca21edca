/*
 * Shows the system mails in a recycling scroll list, one row per mail. Play and Refresh rebuild
 * the list from SystemMailCount. Each row gets its mail and Refresh, so a row's response rebuilds
 * the list before it is forwarded to the callback given to Play.
 */
using System;
using GarmeLia.Common;
using UnityEngine;

public class UIMailBoxSystem : MonoBehaviourObject
{
    // Scroll
    public UIWrapContentsList uiWrapContentsList;
    private Action<BaseNotify> onRefresh;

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
        uiWrapContentsList.Play(MailBoxManager.Instance.SystemMailCount);
    }

    public void Refresh(BaseNotify notify)
    {
        uiWrapContentsList.AllDelete();
        uiWrapContentsList.Play(MailBoxManager.Instance.SystemMailCount);

        // This callback stays null until Play has run, so a Refresh before Play only rebuilds the
        // list.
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
        UIMailBoxSystemSlot _slot = _objectSlot.GetComponent<UIMailBoxSystemSlot>();
        _slot.Play(MailBoxManager.Instance.SystemMailList[_index], Refresh);
    }
}
