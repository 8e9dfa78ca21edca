using System;

/// <summary>
/// The iOS twin of GooglePlayGameServiceManager (Game Center sign-in and achievements). This is
/// the Android build, which has no Game Center: sign-in answers with an error and achievements
/// are not sent, as the Google manager does while signed out.
/// </summary>
public class iOSGameCenterManager
{
    private const string ERROR_NOT_AVAILABLE = "Game Center is not available on this platform";

    private static iOSGameCenterManager m_instance;
    public static iOSGameCenterManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new iOSGameCenterManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Calls back at once with the error (an empty string would mean signed in).
    /// </summary>
    public void Login(Action<string> _loginCallback)
    {
        if (_loginCallback != null)
        {
            _loginCallback(ERROR_NOT_AVAILABLE);
        }
    }

    public void ShowAchievement()
    {
    }

    public void SetAchievement(CommonDefine.AchievementType _type, double _point)
    {
    }
}
