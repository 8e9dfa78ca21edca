/// <summary>
/// What the store build tells the server about itself. The client version is the one
/// ClientVersion reads from StoreInformation/StoreInformation.xml.
/// </summary>
public class StoreInformation
{
    private static StoreInformation m_instance;
    public static StoreInformation Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new StoreInformation();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The client version as sent at login ("V").
    /// </summary>
    public string ClientVersion
    {
        get { return global::ClientVersion.Instance.Version.ToString(); }
    }
}
