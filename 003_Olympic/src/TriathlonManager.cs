/// <summary>
/// The triathlon (several sports in a row) that UIPopupPanelNextGame waits on. The game has no
/// triathlon sequence and never opens that popup, so there is no next game to go to.
/// </summary>
public class TriathlonManager
{
    private static TriathlonManager m_instance;
    public static TriathlonManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TriathlonManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Goes on to the next game of the sequence; with no sequence there is none.
    /// </summary>
    public void NextGame()
    {
    }
}
