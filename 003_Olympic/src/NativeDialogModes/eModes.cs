namespace NativeDialogModes {
    /// <summary>
    /// WEBVIEW_DIALOG_MODE is 0, so it is the default value of a field of this type.
    /// </summary>
    public enum eModes {
        /// <summary>
        /// Native dialogs will be shown inside a webview and will be fullscreen
        /// </summary>
        WEBVIEW_DIALOG_MODE,

        /// <summary>
        /// Native iOS dialogs will be shown using Facebook login. (Similar to FBiOSDialog
        /// </summary>
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
