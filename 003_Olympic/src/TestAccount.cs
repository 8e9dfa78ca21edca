/*
 * Lazily created singleton holding test account fields; only Save has a body, storing the login ID
 * and leaving the game ID unused.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestAccount
{
    const string FILE_NAME = "AccountIDs.txt";

    bool m_isNew;
    int m_loginID;
    int m_index;

    string m_createID;

    Dictionary<int, string> m_dicAccountList = new Dictionary<int, string>();

    static TestAccount m_instance = null;
    public static TestAccount Instance
    {
        get
        {
            // The first access creates the instance; later accesses return that same object.
            if ( m_instance == null )
            {
                m_instance = new TestAccount();
            }

            return m_instance;
        }
    }

    public void Init()
    {
    }

    public void UpdateGuest()
    {
    }

    void Load()
    {
    }

    public void Save( int _loginID, long _gameID )
    {
        m_loginID = _loginID;
    }

}
