/*
 * Schedules and cancels Android local notifications by using JNI to reach the Unity player's
 * current activity and a Java LocalPush singleton. Both static methods rebuild the same lookup
 * chain on every call and keep no state, so they need no instance.
 */
using UnityEngine;

public class AlarmControl : MonoBehaviour
{
	public static void LocalNotification( int iSecond, string strTitle, string strContent, int iAlarmId )
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass localPushClass	=new AndroidJavaClass("com.neowizgames.activity.LocalPush");
		
		AndroidJavaObject localPush=localPushClass.CallStatic<AndroidJavaObject>("GetInstance");
		
		// The activity goes first, followed by the four arguments in this order; the Java
		// LocalPush class decides what they mean.
		localPush.Call("LocalNotification", currentActivity, iSecond, strTitle, strContent, iAlarmId );
	}
	
	public static void CancelLocalNotification()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass localPushClass	=new AndroidJavaClass("com.neowizgames.activity.LocalPush");
		
		AndroidJavaObject localPush=localPushClass.CallStatic<AndroidJavaObject>("GetInstance");
		
		// Cancelling passes only the activity and no alarm id.
		localPush.Call("CancelNotification", currentActivity );
    }
}
