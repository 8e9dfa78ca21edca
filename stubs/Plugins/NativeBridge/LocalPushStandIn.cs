// Stand-in for the game's own Android plug-in for local notifications (not the real plug-in): the Java
// class AlarmControl reaches through AndroidJavaClass. GetInstance gives the plug-in's object; a scheduled
// reminder and the cancelling of all of them are written to the log, as the device would show them.
using UnityEngine;

public static class LocalPushStandIn
{
    public const string JavaClassName = "com.neowizgames.activity.LocalPush";

    public static void Register()
    {
        EngineLoop.RegisterJavaClass(JavaClassName, OnCall);
    }

    // LocalNotification(activity, seconds, title, content, alarm id) and CancelNotification(activity).
    private static object OnCall(string method, object[] args)
    {
        switch (method)
        {
            case "GetInstance":
                return new AndroidJavaObject(JavaClassName);
            case "LocalNotification":
                Debug.Log("[LocalPush] reminder " + args[4] + " in " + args[1] + " s: " + args[2] + " / " + args[3]);
                return null;
            case "CancelNotification":
                Debug.Log("[LocalPush] reminders cancelled");
                return null;
            default:
                return null;
        }
    }
}
