using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
/// <summary>
/// 기존 클라이언트/서버 버전 체크 시스템을 
/// 클라이언트에서 사용하기 위해 변형하였음
/// </summary>
public class ClientVersion
{
    const string FILE_NAME = "Assets/Resources/StoreInformation/StoreInformation.xml";
    const string CLIENT_VERSION_NAME = "ClientVersion";

    static int m_Version;
    static XmlTextReader m_XmlReader;

    static ClientVersion m_Instance;

    /// <summary>
    /// 싱글톤 인스턴스 얻기
    /// </summary>
    public static ClientVersion Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ClientVersion();

                // A relative path, resolved against the working directory; when the file is absent
                // the version is 1000.
                if(File.Exists(FILE_NAME))
                {
                    m_XmlReader = new XmlTextReader(FILE_NAME);
                    // With no resolver, external entities and DTDs are not fetched.
                    m_XmlReader.XmlResolver = null;

                    while (!m_XmlReader.EOF && m_XmlReader.Read())
                    {
                        if (!string.IsNullOrEmpty(m_XmlReader.Name))
                        {
                            switch (m_XmlReader.Name)
                            {
                                case CLIENT_VERSION_NAME:
                                    // The value is read from the element's text. Convert.ToInt32
                                    // throws on non-numeric text, and a later match overwrites an
                                    // earlier one.
                                    m_Version = Convert.ToInt32(m_XmlReader.ReadString());
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    m_Version = 1000;
                }

                // The file is read only on first access and the reader is closed once reading
                // ends.
                if (m_XmlReader != null)
                    m_XmlReader.Close();

            }
            return m_Instance;
        }
    }
    /// <summary>
    /// 버젼
    /// </summary>
    public int Version
    {
        get
        {
            return m_Version;
        }
    }
}
