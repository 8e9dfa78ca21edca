// Stand-in for Prime31's Etcetera plug-in for Android (not the real plug-in): the inline web view that
// UIPopupPanelCPDFP opens, called members only. No page is loaded and nothing is drawn (the address is
// only logged), so the page's JavaScript callback event is never raised.
using System;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void inlineWebViewShow(string url, int x, int y, int width, int height)
        {
            Debug.Log(string.Format("[EtceteraAndroid] inline web view not loaded: {0} ({1},{2} {3}x{4})", url, x, y, width, height));
        }

        public static void inlineWebViewClose()
        {
        }
    }

    public static class EtceteraAndroidManager
    {
        public static event Action<string> inlineWebViewJSCallbackEvent;
    }
}
