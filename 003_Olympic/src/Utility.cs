/*
 * Static helpers for Unity objects, hex and Unix-time conversion, text encryption, animation
 * playback and an HTTP country lookup. The encrypt and decrypt pair share one fixed IV and a
 * 24-byte key that GetKey builds from SystemInfo.deviceUniqueIdentifier, so ciphertext only
 * round-trips on a device reporting the same identifier. Hex parsing passes through
 * DeleteHexPrefix before int or uint parsing. GetCountryByIP gets its XML text from
 * IPRequestHelper.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Net;
using System.Collections.Specialized;
using System.Xml;
using System.Diagnostics;

public class Utility
{
    /// <summary>
    /// Triple DES key length in bytes (three 8-byte DES keys); GetKey always produces exactly this
    /// many.
    /// </summary>
    const int c_KEY_SIZE = 24;

    protected string m_privatekey;

    public Utility()
    {
    }

    // Set localposition/localRotation/localScaling of child for keeping.
    // When you instantiate object, there is local transform information is changed or you want to attach gameobject for child object.
    public static void SetParentSaveChildLocalTranform(Transform parent, Transform child)
    {
        Vector3 tempPosition = child.localPosition;
        Vector3 tempScale = child.localScale;
        Quaternion tempRotation = child.localRotation;

        // Assigning Transform.parent keeps the world pose and rewrites the local values. The saved
        // locals are therefore put back afterwards, so the child keeps its offset relative to its
        // new parent.
        child.parent = parent;
        child.localPosition = tempPosition;
        child.localScale = tempScale;
        child.localRotation = tempRotation;
    }

    // Convert string to byte array.
    public static byte[] ToByteArray(String str)
    {
        char[] strCharBuffer = str.ToCharArray();
        byte[] strByteBuffer = new byte[strCharBuffer.Length];

        for (int i = 0; i < strByteBuffer.Length; i++)
        {
            // Each character becomes exactly one byte, so "Ab" gives {65, 98}; Convert.ToByte
            // throws OverflowException for any character above 255.
            strByteBuffer[i] = Convert.ToByte(strCharBuffer[i]);
        }

        return strByteBuffer;
    }

    public static string ToString(byte[] byteArray)
    {
        // Decodes as UTF-8, so it inverts ToByteArray only for characters below 128.
        return System.Text.Encoding.UTF8.GetString(byteArray);
    }

    // Convert integer to hex. string. (Ex. 123 -> 7b)
    public static string ToHexString(int intValue)
    {
        return intValue.ToString("x");
    }

    // Convert unsigned integer to hex. string. (Ex. 4000000000 -> ee6b2800)
    public static string ToHexString(uint uintValue)
    {
        return uintValue.ToString("x");
    }

    // Convert hex. string to integer. (Ex. 0x7b -> 123)
    public static int ToInt(string hexString)
    {
        string strWithoutHeaderPrefix = DeleteHexPrefix(hexString);
        // HexNumber parsing accepts neither a prefix nor a sign, hence the prefix removal. Eight
        // digits reach the sign bit, so "ffffffff" gives -1, while nine or more significant digits
        // throw OverflowException.
        return int.Parse(strWithoutHeaderPrefix, System.Globalization.NumberStyles.HexNumber);
    }

    // Convert hex. string to unsigned integer. (Ex. 0xee6b2800 -> 4000000000)
    public static uint ToUInt(string hexString)
    {
        string strWithoutHeaderPrefix = DeleteHexPrefix(hexString);
        return uint.Parse(strWithoutHeaderPrefix, System.Globalization.NumberStyles.HexNumber);
    }

    /// <summary>
    /// Convert UTC timestamp type to "DateTime"
    /// </summary>
    public static DateTime ToDateTime(double unixTimeStamp)
    {
        DateTime dtTemp = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The epoch value has Kind Unspecified, so the result is not marked as UTC. Fractional
        // seconds are kept, so 1.5 adds one and a half seconds.
        dtTemp = dtTemp.AddSeconds(unixTimeStamp);

        return (dtTemp);
    }

    /// <summary>
    /// Convert UTC timestamp type to "DateTime"
    /// </summary>
    public static DateTime ToDateTime(Int64 unixTimeStamp)
    {
        return ToDateTime(Convert.ToDouble(unixTimeStamp));
    }

    /// <summary>
    /// Convert DateTime to UTC timestamp type.
    /// </summary>
    public static int ToUtcTime(DateTime time)
    {
        DateTime dtDfault = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Local and Unspecified inputs are converted from local time to UTC before the epoch is
        // subtracted.
        DateTime dt = time.ToUniversalTime();
        TimeSpan ts = dt - dtDfault;

        // The cast truncates toward zero and drops fractional seconds, so 90.9 seconds after the
        // epoch gives 90.
        return ((int)ts.TotalSeconds);
    }

    /// <summary>
    /// Return current time information in UTC time format.
    /// </summary>
    public static int CurrentUtcTime()
    {
        return ToUtcTime(System.DateTime.Now);
    }

    /* Delete "0x" string in string which is converted by hex number. */
    static string DeleteHexPrefix(string hexString)
    {
        // Replace removes every "0x" anywhere in the string, not only a leading one. An uppercase
        // "0X" is left in place and makes the later parse throw FormatException.
        return hexString.Replace("0x", string.Empty);
    }

    public static byte[] EncryptTextToMemory(string Data)
    {
        byte[] rgbIV = { 0x01, 0x03, 0x09, 0x1b, 0x1b, 0x09, 0x03, 0x01 };

        // Create a MemoryStream.
        MemoryStream mStream = new MemoryStream();

        // Create a CryptoStream using the MemoryStream 
        // and the passed key and initialization vector (IV).
        try
        {
            // Uses the 24-byte device key with the 8-byte IV. TripleDES defaults to CBC with PKCS7
            // padding, so n input bytes become the next multiple of 8 above n: 5 bytes give 8, and
            // 8 bytes give 16.
            CryptoStream cStream = new CryptoStream(
                mStream,
                new TripleDESCryptoServiceProvider().CreateEncryptor(GetKey(), rgbIV),
                CryptoStreamMode.Write);


            // Convert the passed string to a byte array.
            byte[] toEncrypt = ToByteArray(Data);

            // Write the byte array to the crypto stream and flush it.
            cStream.Write(toEncrypt, 0, toEncrypt.Length);
            // FlushFinalBlock pads and writes the last block; reading the MemoryStream before it
            // would miss the final 8 bytes.
            cStream.FlushFinalBlock();

            // Get an array of bytes from the 
            // MemoryStream that holds the 
            // encrypted data.
            byte[] ret = mStream.ToArray();

            // Close the streams.
            cStream.Close();
            mStream.Close();

            // Return the encrypted buffer.
            return ret;
        }
        catch (CryptographicException e)
        {
            // Only CryptographicException becomes a null return; an OverflowException from
            // ToByteArray propagates to the caller.
            Console.WriteLine("A Cryptographic error occurred: {0}", e.Message);
            return null;
        }
    }

    public static String DecryptTextFromMemory(byte[] Data)
    {
        byte[] rgbIV = { 0x01, 0x03, 0x09, 0x1b, 0x1b, 0x09, 0x03, 0x01 };

        // Create a new MemoryStream using the passed 
        // array of encrypted data.
        MemoryStream msDecrypt = new MemoryStream(Data);

        // Create a CryptoStream using the MemoryStream 
        // and the passed key and initialization vector (IV).
        try
        {
            // With a key from a different device identifier, the mismatch usually surfaces as a
            // padding CryptographicException during Read, which returns null below.
            CryptoStream csDecrypt = new CryptoStream(
                msDecrypt,
                new TripleDESCryptoServiceProvider().CreateDecryptor(GetKey(), rgbIV),
                CryptoStreamMode.Read);

            // Create buffer to hold the decrypted data.
            byte[] fromEncrypt = new byte[Data.Length];

            // Read the decrypted data out of the crypto stream
            // and place it into the temporary buffer.
            int total = 0;
            int read;
            // Read may return fewer bytes than requested, so reading repeats until the buffer is
            // full or the stream returns 0. total ends as the length after padding removal.
            while (total < fromEncrypt.Length && (read = csDecrypt.Read(fromEncrypt, total, fromEncrypt.Length - total)) > 0)
            {
                total += read;
            }

            // ASCII decoding maps bytes above 127 to '?', so only 7-bit text comes back unchanged.
            return new System.Text.ASCIIEncoding().GetString(fromEncrypt, 0, total);
        }
        catch (CryptographicException e)
        {
            Console.WriteLine("A Cryptographic error occurred: {0}", e.Message);
            return null;
        }
    }

    static byte[] GetKey()
    {
        // key is comprised of deviceUniqueIdentifier.
        char[] deviceIDBuffer = SystemInfo.deviceUniqueIdentifier.ToCharArray();
        byte[] strByteBuffer = new byte[c_KEY_SIZE];

        for (int i = 0; i < c_KEY_SIZE; i++)
        {
            // Identifier characters are cycled to fill 24 bytes: a 10-character identifier gives
            // characters 0-9, then 0-9 again, then 0-3.
            strByteBuffer[i] = Convert.ToByte(deviceIDBuffer[i % deviceIDBuffer.Length]);
        }

        return strByteBuffer;
    }

    public static String XOR_EncryptDecrypt(string str, uint key)
    {
        char[] buf = str.ToCharArray();

        for (int i = 0; i < buf.Length; ++i)
        {
            // XOR with the same key twice restores the input, so one call scrambles and another
            // unscrambles. The cast to char keeps only the key's low 16 bits, so 'A' (65) with key
            // 1 becomes '@' (64).
            buf[i] = (char)(buf[i] ^ key);
        }

        return new String(buf);
    }

    // Play animation in animation component.
    public static bool PlayAnimation(Animation _animation, string _aniName, bool isReverse = false)
    {
        if (null == _animation || true == string.IsNullOrEmpty(_aniName))
        {
            return false;
        }

        // _aniName must name a clip on the component, since its state is used without a null
        // check.
        AnimationState state = _animation[_aniName];
        // Reverse runs at speed -1 from the clip's end, and forward at speed 1 from time 0, so
        // each call restarts from its starting edge.
        state.speed = false == isReverse ? 1.0f : -1.0f;
        state.time = false == isReverse ? 0.0f : state.length;

        return _animation.Play(_aniName);
    }

    /// <summary>
    /// Create new object by typeof _originObject.
    /// </summary>
    public static GameObject CreateObject(GameObject _originObject, Transform _parent = null)
    {
        if (null != _parent)
        {
            // After parenting, the original's local values are copied, so the clone sits relative
            // to _parent as the original sits relative to its own parent.
            GameObject obj = MonoBehaviour.Instantiate(_originObject) as GameObject;
            obj.transform.parent = _parent;
            obj.transform.localPosition = _originObject.transform.localPosition;
            obj.transform.localRotation = _originObject.transform.localRotation;
            obj.transform.localScale = _originObject.transform.localScale;

            return obj;
        }

        // Without a parent, the clone keeps the original's position and rotation.
        return MonoBehaviour.Instantiate(_originObject) as GameObject;
    }

    /// <summary>
    /// Destroy all child gameobjects of _parent by type of user.
    /// If _ignoreTransform is null, all child gameobjects will be destroyed.
    /// </summary>
    public static void DestoryChildObject(Transform _parent, Transform _ignoreTransform = null)
    {
        if (0 == _parent.childCount)
        {
            return;
        }

        // Children are collected before any destruction, since DestroyImmediate inside the index
        // loop would shift later children's indices.
        GameObject[] childList = new GameObject[_parent.childCount];

        // Initialize list
        for (int i = 0; i < _parent.childCount; ++i)
        {
            // The ignored child's slot stays null, so that child is not destroyed.
            if (_ignoreTransform != _parent.GetChild(i))
            {
                childList[i] = _parent.GetChild(i).gameObject;
            }
        }

        for (int i = 0; i < childList.Length; ++i)
        {
            GameObject.DestroyImmediate(childList[i]);
            childList[i] = null;
        }
    }

    public static void DestroyObjects<T>() where T : Component
    {
        T[] objs = GameObject.FindObjectsOfType<T>();
        // Destroy removes only the T component, not its GameObject, and takes effect at the end of
        // the frame.
        foreach (T obj in objs) GameObject.Destroy(obj);
    }



    /// <summary>
    /// Calls to this method are removed entirely, argument evaluation included, unless UNITY_EDITOR
    /// is defined.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public static void ObjectLog(System.Object _obj)
    {
        string jsonString = JsonFx.Json.JsonWriter.Serialize(_obj);

        StringBuilder leftString = new StringBuilder();
        leftString.Append("Name = ");
        leftString.Append(_obj.GetType().Name);
        leftString.Append("\n");
        leftString.Append(jsonString);
    }

    public static string GetCountryByIP(string ipAddress)
    {
        string IpInfo;
        string serverReturn = IPRequestHelper("http://ip-api.com/xml/" + ipAddress);
        //get country, Region from http://ip-api.com/xml/
        XmlDocument IPpage = new XmlDocument();
        // A null resolver stops the parser from fetching any DTD or external entity named in the
        // response.
        IPpage.XmlResolver = null;
        IPpage.LoadXml(serverReturn);
        XmlNodeList ipnodelist = IPpage.GetElementsByTagName("query");
        NameValueCollection collection = new NameValueCollection();
        collection.Add(ipnodelist.Item(0).ChildNodes[2].InnerText, ipnodelist.Item(0).ChildNodes[2].Value);

        // Output IPCountryLanguage
        IpInfo = ipnodelist.Item(0).ChildNodes[1].InnerText.ToString();
        IpInfo += "(" + ipnodelist.Item(0).ChildNodes[2].InnerText.ToString() + ")";
        return IpInfo;
    }

    public static string IPRequestHelper(string url)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

        // GetResponse blocks the calling thread and throws WebException on network failure or an
        // error status, and that exception reaches the caller.
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        StreamReader reader = new StreamReader(response.GetResponseStream());
        string ret = reader.ReadToEnd();
        reader.Close();
        reader.Dispose();
        return ret;
    }
}
