using UnityEngine;

/// <summary>
/// Schedules and cancels Android local notifications through a Java plugin class; works only on an
/// Android player.
/// </summary>
public class AlarmControl : MonoBehaviour
{
	public static void LocalNotification( int iSecond, string strTitle, string strContent, int iAlarmId )
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		// The current activity is passed to the plugin as its context.
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass jb	=new AndroidJavaClass("com.neowizgames.activity.LocalPush");
		
		AndroidJavaObject jsb=jb.CallStatic<AndroidJavaObject>("GetInstance");
		
		// Parameter order must match the Java method signature, because the call is resolved by
		// name and argument types.
		jsb.Call("LocalNotification", jo, iSecond, strTitle, strContent, iAlarmId );
	}
	
	public static void CancelLocalNotification()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass jb	=new AndroidJavaClass("com.neowizgames.activity.LocalPush");
		
		AndroidJavaObject jsb=jb.CallStatic<AndroidJavaObject>("GetInstance");
		
		jsb.Call("CancelNotification", jo );
    }
}
