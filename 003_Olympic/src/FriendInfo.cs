/// <summary>
/// A friend's numeric id, name, profile image URL and a stamina-receive flag, readable from outside
/// and set only through the four-argument constructor; the parameterless constructor leaves 0, null
/// and false.
/// </summary>
public class FriendInfo
{
	protected long	m_uid;
	protected string m_name;
	protected string m_profileURL;
	protected bool m_isReceiveStamina;

	public FriendInfo()
	{
	}

	public FriendInfo( long uid, string name, string profileURL, bool isReceiveStamina)
	{
		m_uid = uid;
		m_name = name;
		m_profileURL = profileURL;
		m_isReceiveStamina = isReceiveStamina;
	}

	public long UID
	{
		get { return	m_uid; }
	}

	public string Name 
	{
		get { return	m_name; }
	}

	public string ProfileURL
	{
		get { return	m_profileURL; }
	}

	public bool IsReceiveStamina 
	{
		get { return	m_isReceiveStamina; }
	}
}
