// Stand-in for the web view plug-in's WebViewObject component (not the real plug-in), written from its
// caller (UIPopupPanelWebView), called members only. It loads no page and draws nothing, so no request
// leaves this machine and the page never calls back; it only keeps the callback, the address asked for and
// whether the view is visible.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> m_callback;
    private string m_url;
    private bool m_visible;

    public void Init(Action<string> cb = null)
    {
        m_callback = cb;
    }

    public void LoadURL(string url)
    {
        m_url = url;
        Debug.Log("[WebViewObject] page not loaded: " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        // Nothing is drawn, so the margins have no effect.
    }

    public void SetVisibility(bool visibility)
    {
        m_visible = visibility;
    }

    public void ClearView()
    {
        m_url = null;
    }
}
