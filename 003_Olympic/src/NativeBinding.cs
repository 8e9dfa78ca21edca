/*
 * Hands a string to the current Android activity's CopyBandUID Java method through Unity's Android
 * bridge.
 */
using UnityEngine;


public class NativeBinding : MonoBehaviour
{
    public static void CopyKakaoUID(string strId)
    {
        using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("CopyBandUID", strId);
        }
    }

}
