/*
 * A lazily created singleton that is not a MonoBehaviour and holds a list of new friend ids;
 * IsRefresh is true whenever that list has entries.
 */
using System.Collections.Generic;

public class FriendManager 
{
	static FriendManager	m_instance;
	List<long> m_listNew = new List<long> ();

	public FriendManager()
	{

	}

	public static FriendManager Instance {
		get {
			if ( m_instance == null )
			{
				m_instance = new FriendManager();
			}

			return	m_instance;
		}
	}

	public void ClearAll()
	{
	}

	public int GetCount
	{
		get	{	return 0;}
	}

	public bool IsRefresh {
		get {
			return m_listNew.Count != 0;
		}
	}


}
