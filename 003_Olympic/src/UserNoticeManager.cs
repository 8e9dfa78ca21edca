using System.Collections.Generic;

/// <summary>
/// Notices for the scrolling message bar (UIScrollMessage), taken in arrival order. Nothing in
/// the game hands one in, so the bar stays empty.
/// </summary>
public class UserNoticeManager
{
    private static UserNoticeManager m_instance;
    public static UserNoticeManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UserNoticeManager();
            }
            return m_instance;
        }
    }

    private Queue<string> m_queueMessage = new Queue<string>();

    /// <summary>
    /// True while a notice waits to be shown.
    /// </summary>
    public bool IsMessage
    {
        get { return m_queueMessage.Count > 0; }
    }

    /// <summary>
    /// Takes the next notice (empty when none waits).
    /// </summary>
    public string GetMessage()
    {
        return (m_queueMessage.Count > 0) ? m_queueMessage.Dequeue() : string.Empty;
    }
}
