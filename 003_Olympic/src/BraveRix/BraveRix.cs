/*
 * Shared client helpers. It turns the platform and store enums into the strings the server expects
 * and maps Unity's SystemLanguage to two-letter server language codes. It holds constant tables of
 * endpoints and of packet and chat protocol keys, converts Unix time, and provides two reversible
 * encodings. Galnevex_Xts XORs bytes with a repeating key, so one pass both encodes and decodes
 * its files, and its loaders parse the decoded UTF-8 as XML. PushEncryptor and VersionEncryptor
 * wrap AES-CBC with PKCS7 padding between UTF-8 text and base64, each with its own key field. No
 * type holds mutable state; every member is static or const.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace BraveRix
{
	public static class ConverteOSType
	{
		/// <summary>
		/// Android gives "android" and iOS gives the mixed-case "iOS". Every other value, including
		/// an integer cast outside the enum's members, falls through to "unknown".
		/// </summary>
		public static string ToString(eOSType eostype)
		{
			string retStr;

			switch (eostype) {
			case eOSType.eOSType_Android:
				retStr = "android";
				break;
			case eOSType.eOSType_IOS:
				retStr = "iOS";
				break;
			default:
				retStr = "unknown";
				break;
			}

			return retStr;
		}
	}

	public static class ConverteStoreType
	{
		/// <summary>
		/// The store strings are separate from the OS strings: eStoreType_Android gives "google",
		/// not "android". Any value not listed gives "unknown".
		/// </summary>
		public static string ToString(eStoreType eostype)
		{
			string retStr;

			switch (eostype) {
			case eStoreType.eStoreType_Android:
				retStr = "google";
				break;
			case eStoreType.eStoreType_IOS:
				retStr = "apple";
				break;
			case eStoreType.eStoreType_Tstore:
				retStr = "tstore";
				break;
			case eStoreType.eStoreType_NaverApp:
				retStr = "nstore";
				break;
			case eStoreType.eStoreType_Amazon:
				retStr = "amazon";
				break;
			default:
				retStr = "unknown";
				break;
			}

			return retStr;
		}
	}

	public class GalnevexServerLanguageCode
	{
		public const string strEn = "En";
		public const string strKo = "Ko";

		/// <summary>
		/// Builds a new list on every call, so callers may change it freely. English and Korean
		/// come first, then the other 34 codes in alphabetical order, 36 in all. It contains every
		/// code ConvertToLanguageCode can return, so looking up that result in this list always
		/// succeeds.
		/// </summary>
		public static List<string> PushLanguageCode()
		{
			List<string> listRet = new List<string>();

			listRet.Add(strEn);
			listRet.Add(strKo);

			listRet.Add("Af");
			listRet.Add("Ar");
			listRet.Add("Ba");
			listRet.Add("Be");
			listRet.Add("Bu");
			listRet.Add("Ca");
			listRet.Add("Ch");
			listRet.Add("Cz");
			listRet.Add("Da");
			listRet.Add("Du");
			listRet.Add("Es");
			listRet.Add("Fa");
			listRet.Add("Fi");
			listRet.Add("Fr");
			listRet.Add("Ge");
			listRet.Add("Gr");
			listRet.Add("He");
			listRet.Add("Hu");
			listRet.Add("Ic");
			listRet.Add("In");
			listRet.Add("It");
			listRet.Add("Ja");

			listRet.Add("La");
			listRet.Add("Li");
			listRet.Add("No");
			listRet.Add("Ro");
			listRet.Add("Ru");
			listRet.Add("Se");
			listRet.Add("Sp");
			listRet.Add("Sw");
			listRet.Add("Th");
			listRet.Add("Tu");
			listRet.Add("Uk");
			listRet.Add("Vi");

			return listRet;
		}

		/// <summary>
		/// Takes the int value of a SystemLanguage. Codes are the first two letters of the English
		/// language name, so Estonian is "Es", Spanish is "Sp" and Serbo-Croatian is "Se". Polish,
		/// Portuguese, Slovak and Slovenian have no code of their own and, like any unlisted value,
		/// fall back to "En"; for example, (int)SystemLanguage.Portuguese returns "En".
		/// </summary>
		public static string ConvertToLanguageCode(int i32SystemLanguage)
		{
			switch (i32SystemLanguage) {
				case (int)SystemLanguage.Afrikaans:
					return "Af";
				case (int)SystemLanguage.Arabic:
					return "Ar";
				case (int)SystemLanguage.Basque:
					return "Ba";
				case (int)SystemLanguage.Belarusian:
					return "Be";
				case (int)SystemLanguage.Bulgarian:
					return "Bu";
				case (int)SystemLanguage.Catalan:
					return "Ca";
				case (int)SystemLanguage.Chinese:
					return "Ch";
				case (int)SystemLanguage.Czech:
					return "Cz";
				case (int)SystemLanguage.Danish:
					return "Da";
				case (int)SystemLanguage.Dutch:
					return "Du";
				case (int)SystemLanguage.English:
					return strEn;
				case (int)SystemLanguage.Estonian:
					return "Es";
				case (int)SystemLanguage.Faroese:
					return "Fa";
				case (int)SystemLanguage.Finnish:
					return "Fi";
				case (int)SystemLanguage.French:
					return "Fr";
				case (int)SystemLanguage.German:
					return "Ge";
				case (int)SystemLanguage.Greek:
					return "Gr";
				case (int)SystemLanguage.Hebrew:
					return "He";
				case (int)SystemLanguage.Hungarian:
					return "Hu";
				case (int)SystemLanguage.Icelandic:
					return "Ic";
				case (int)SystemLanguage.Indonesian:
					return "In";
				case (int)SystemLanguage.Italian:
					return "It";
				case (int)SystemLanguage.Japanese:
					return "Ja";
				case (int)SystemLanguage.Korean:
					return strKo;
				case (int)SystemLanguage.Latvian:
					return "La";
				case (int)SystemLanguage.Lithuanian:
					return "Li";
				case (int)SystemLanguage.Norwegian:
					return "No";
				case (int)SystemLanguage.Polish:
					return strEn;
				case (int)SystemLanguage.Portuguese:
					return strEn;
				case (int)SystemLanguage.Romanian:
					return "Ro";
				case (int)SystemLanguage.Russian:
					return "Ru";
				case (int)SystemLanguage.SerboCroatian:
					return "Se";
				case (int)SystemLanguage.Slovak:
					return strEn;
				case (int)SystemLanguage.Slovenian:
					return strEn;
				case (int)SystemLanguage.Spanish:
					return "Sp";
				case (int)SystemLanguage.Swedish:
					return "Sw";
				case (int)SystemLanguage.Thai:
					return "Th";
				case (int)SystemLanguage.Turkish:
					return "Tu";
				case (int)SystemLanguage.Ukrainian:
					return "Uk";
				case (int)SystemLanguage.Vietnamese:
					return "Vi";
				default:
					return strEn;
			}
		}
	}

	/// <summary>
	/// Endpoints fall into push, version-check and coupon groups, each group on its own host. The
	/// push-to-all entry differs from the rest in naming a port and a route with no .aspx page.
	/// </summary>
	public class ServerURL
	{
		public const string PushRegistration = "http://www.alpha.example/PushService.aspx";

		public const string PushToFriend = "http://www.alpha.example/PushToFriend.aspx";

		public const string PushOnOff = "http://www.alpha.example/PushOnOff.aspx";

		public const string PushToPeer = "http://www.alpha.example/PushToPeer.aspx";

		public const string PushToAll = "http://www.alpha.example:6784/App/DirectPushFromApp";

		public const string VersionCheck = "http://www.beta.example/VersionCheck.aspx";

		public const string UseCoupon_KR = "http://www.gamma.example/UseCoupon_KR.aspx";

		public const string UseCoupon_EN = "http://www.gamma.example/UseCoupon_EN.aspx";
	}

	/// <summary>
	/// Keys used for fields in request and response packets. The values are not uniform in case:
	/// MSG is "MSG" but PushMessage is "msg", and the version-check and server-close keys are all
	/// lowercase. Use the constant that belongs to the packet rather than retyping the string.
	/// </summary>
	public class BraveRixPacketKey
	{
		// general
		public const string MSG = "MSG";
		public const string Result = "Result";
		public const string RET = "RET";
		public const string ErrorCode = "ERR";
		public const string GUID = "GUID";
		public const string UID = "UID";
		public const string ToUID = "ToUID";
		public const string Name = "Name";
		public const string RegisterID = "RegID";
		public const string CountryCode = "CountryCode";
		public const string AppID = "AppID";
		public const string OSType = "OSType";
		public const string ResultMessage = "resultmessage";

        // push to user
        public const string PushMessage = "msg";
        public const string PushTextID = "PushTextID";
        public const string PushOnOff = "PushOnOff";
        public const string PushTitle = "PushTitle";
        public const string PushText = "PushText";
        public const string TransStateID = "TransStateID";
        public const string PushSecretKey = "PushSecretKey";
        public const string PushOSType = "PushOSType";
        public const string PushWebServerStateCheck = "PushWebServerStateCheck";
        public const string PushLanguage = "PushLanguage";

        // Paid
		public const string PurchaseType = "PurchaseType";
		public const string PurchaseData = "PurchaseData";
		public const string PurchaseInfo = "PurchaseInfo";
		public const string Signature = "Signature";
		public const string PurchaseToken = "PurchaseToken";
		public const string StoreType = "StoreType";
		public const string ProductID = "ProductID";
		public const string PaymentID = "PaymentID";
		public const string AmazonUserID = "AmazonUserID";

		// version check
		public const string ClientVersion = "clientversion";
		public const string GameServerURL = "gameserverurl";
		public const string ResourceVersion = "resourceversion";
		public const string ArrResourceFileURL = "arrresourcefileurl";
		public const string LoginServerURL = "loginserverurl";

        // server close
        public const string ClosedServerBeginUtcTime = "closedserverbeginutctime";
        public const string ClosedServerEndUtcTime = "closedserverendutctime";
        public const string ClosedServerText = "closedservertext";

        // chatting server
        public const string ChattingServerURL = "chattingserverurl";

        // inside server
        public const string BraveRix_ServerType = "servertype";

        // paid
        public const string txid = "txid";
        public const string appid = "appid";
        public const string signdata = "signdata";
        public const string status = "status";
        public const string detail = "detail";
        public const string message = "message";
        public const string count = "count";
        public const string product = "product";
        public const string log_time = "log_time";
        public const string product_id = "product_id";
        public const string charge_amount = "charge_amount";

        public const string tid = "tid";
        public const string detail_pname = "detail_pname";
        public const string bp_info = "bp_info";
        
		public const string productCode = "productCode";
		public const string CouponCode = "couponcode";
		public const string PaidSecretKey = "paidsecretkey";
		public const string IsPresent = "ispresent";
		public const string OpponentUID = "opponentuid";

		public const string ArrNoticeURL = "arrnoticeurl";

		public const string NoticeURL = "noticeurl";
		public const string IsRequiredNotice = "isrequirednotice";
    }

    /// <summary>
    /// Protocol names and argument keys for the chatting server. A request name has no suffix and
    /// its reply adds "_ack", as in public_channel_join and public_channel_join_ack. The exception
    /// is ChattingServerMgr_Join_REQ, whose value itself ends in "_req". Each *_Value constant is
    /// the value sent under the matching secret-key field name.
    /// </summary>
    public class GalnevexChatting
    {
        public const string Notify_Secretkey = "notify_secretkey";
        public const string ChattingServerMgr_Secretkey = "chattingservermgr_secretkey";

        public const string Notify_Secretkey_Value = "YOUR_NOTIFY_SECRET_KEY";
        public const string ChattingServerMgr_Secretkey_Value = "YOUR_CHATTING_SERVER_MGR_SECRET_KEY";

        public const string Server_To_Client_Notify = "server_to_client_notify";
        public const string Server_To_Client_Notify_Ack = "server_to_client_notify_ack";

        public const string ProtocolName = "protocolname";
        public const string Connection_ACK = "connection_ack";
        public const string Public_Channel_Join_REQ = "public_channel_join";
        public const string Public_Channel_Join_ACK = "public_channel_join_ack";
        public const string Public_Channel_Chatting_REQ = "public_channel_chatting";
        public const string Public_Channel_Chatting_ACK = "public_channel_chatting_ack";
        public const string Get_Online_User_Cnt_REQ = "get_online_user_cnt";
        public const string Get_Online_User_Cnt_ACK = "get_online_user_cnt_ack";
        public const string Public_Channel_Message = "public_channel_message";
        public const string Notify = "notify";

        public const string ChattingServerMgr_Join_REQ = "chattingserver_manager_join_req";
        public const string ChattingServerMgr_Join_ACK = "chattingserver_manager_join_ack";
        public const string User_OnLine_Notify = "user_online_notify";
        public const string User_OffLine_Notify = "user_offline_notify";

        public const string Args = "args";
        public const string Result = "result";
        public const string ErrorCode = "errorcode";
        public const string Channel = "channel";
        public const string Message = "message";
        public const string NotifyID = "notifyid";
        public const string NotifyBody = "notifybody";
        public const string UserKey = "userkey";
        public const string OnlineUserCnt = "onlineusercnt";
        public const string ArrUserKey = "arruserkey";
    }

	public class TimeUtility
	{
        /// <summary>
        /// Adds the seconds to the Unix epoch, keeping fractions; 90.5 gives the epoch plus one
        /// minute and 30.5 seconds. The result represents UTC but has DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime ToDateTime(double unixTimeStamp)
        {
			return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(unixTimeStamp);
		}

        /// <summary>
        /// Forwards to the double overload, so the conversion is the same for both types.
        /// </summary>
        public static DateTime ToDateTime(long unixTimeStamp)
		{
			return ToDateTime(Convert.ToDouble(unixTimeStamp));
		}

		/// <summary>
		/// First converts to UTC: a Utc value is kept, while a Local or Unspecified value is
		/// shifted by the local offset. It then counts seconds since the epoch, truncating, so a
		/// UTC time 90.7 s after the epoch returns 90. A result of ToDateTime has Unspecified kind
		/// and is treated here as local, so the round trip shifts by the local offset unless the
		/// kind is set to Utc first.
		/// </summary>
		public static int ToUtcTime(DateTime time)
		{
			DateTime utcTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			DateTime changeTime = time.ToUniversalTime();

			return (int)((changeTime - utcTime).TotalSeconds);
		}

        /// <summary>
        /// DateTime.Now has Local kind, so ToUniversalTime removes the device's offset and the
        /// result is the current Unix time in seconds in any time zone.
        /// </summary>
        public static int CurrentUtcTime()
        {
            return ToUtcTime(DateTime.Now); 
        }
	}

	public class Galnevex_Xts
	{
		/// <summary>
		/// The UTF-8 bytes of this string are reused cyclically as the XOR key by every method of
		/// this class.
		/// </summary>
		public const string skey = "YOUR_XTS_KEY";

        /// <summary>
        /// XORs each byte with key byte (i mod key length). It works in place: the caller's array
        /// is changed and the same array is returned. Because XOR is its own inverse, this one
        /// routine both encodes and decodes; with a 4-byte key, data byte 6 is XORed with key byte
        /// 2.
        /// </summary>
        public static byte[] Decrypt(byte[] btEncrypted)
        {
            byte[] btkey = System.Text.Encoding.UTF8.GetBytes(skey);
            for (int i = 0; i < btEncrypted.Length; ++i)
            {
                int keyindex = i % btkey.Length;
                btEncrypted[i] ^= btkey[keyindex];
            }

            return btEncrypted;
        }

		/// <summary>
		/// Reads the whole input into memory, applies the same XOR as Decrypt, and creates or
		/// overwrites the output file. Running DecryptFile on the output gives back the original
		/// bytes.
		/// </summary>
		public static void EncryptFile(string sInputFilename, string sOutputFilename)
		{
			FileStream fsInputFile = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
			FileStream fsOutputFile = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);

			byte[] bytes = new byte[fsInputFile.Length];
			fsInputFile.Read(bytes, 0, bytes.Length);

			byte[] btkey = System.Text.Encoding.UTF8.GetBytes(skey);
			for (int i = 0; i < bytes.Length; ++i)
			{
				int keyindex = i % btkey.Length;
				bytes[i] ^= btkey[keyindex];
			}
			fsOutputFile.Write(bytes, 0, bytes.Length);

			fsOutputFile.Close();
			fsInputFile.Close();
		}

		/// <summary>
		/// The transform is identical to EncryptFile, only routed through Decrypt; the two are
		/// interchangeable because the XOR is symmetric.
		/// </summary>
		public static void DecryptFile(string sInputFilename, string sOutputFilename)
		{
			FileStream fsInputFile = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
			FileStream fsOutputFile = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);

			byte[] bytes = new byte[fsInputFile.Length];
			fsInputFile.Read(bytes, 0, bytes.Length);
            bytes = Decrypt(bytes);
			fsOutputFile.Write(bytes, 0, bytes.Length);

			fsOutputFile.Close();
			fsInputFile.Close();
		}

        /// <summary>
        /// Decodes a file written by EncryptFile or XmlToXts and parses it as one XML document. A
        /// missing file throws from the FileStream, and text that is not well-formed XML makes
        /// LoadXml throw XmlException.
        /// </summary>
        public static XmlDocument XtsToXml(string strXtsFilePath)
        {
            FileStream fsInputFile = new FileStream(strXtsFilePath, FileMode.Open, FileAccess.Read);
            byte[] bytes = new byte[fsInputFile.Length];
            fsInputFile.Read(bytes, 0, bytes.Length);
            byte[] decbytes = Decrypt(bytes);
            fsInputFile.Close();

            string str = System.Text.Encoding.UTF8.GetString(decbytes);

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the document are not fetched
            // while it loads.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(str);

            return xmldoc;
        }

        /// <summary>
        /// With isLoad true, the path is a Unity Resources path without extension, the asset bytes
        /// are read as UTF-8 without the XOR pass, and a missing asset returns null. With isLoad
        /// false, the path is a file on disk that is XOR-decoded as in XtsToXml and throws if
        /// absent. The caller disposes the returned reader.
        /// </summary>
        public static XmlReader XtsToXmlReader(string strXtsFilePath, bool isLoad = false)
        {
            string str = null;

            if (isLoad)
            {
                TextAsset ta = Resources.Load(strXtsFilePath) as TextAsset;
                if (null == ta)
                {
					return null;
                }
                MemoryStream mem = new MemoryStream(ta.bytes);
                byte[] bytes = new byte[mem.Length];
                mem.Read(bytes, 0, bytes.Length);
                mem.Close();

                str = System.Text.Encoding.UTF8.GetString(bytes);
            }
            else
            {
                FileStream fsInputFile = new FileStream(strXtsFilePath, FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[fsInputFile.Length];
                fsInputFile.Read(bytes, 0, bytes.Length);
                byte[] decbytes = Decrypt(bytes);
                fsInputFile.Close();

                str = System.Text.Encoding.UTF8.GetString(decbytes);
            }

			// The reader pulls from an in-memory string, so no file or asset stream stays open
			// while it is read.
			XmlReader reader = XmlReader.Create(new StringReader(str));

			return reader;
        }

        // Inverse of the file mode of XtsToXmlReader: the UTF-8 of the xml, XOR'd with the key, written to the file.
        public static void XmlToXts(string xml, string filePath)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
            // Decrypt serves as the encoder here because the XOR is symmetric. File.WriteAllBytes
            // creates or overwrites the target.
            File.WriteAllBytes(filePath, Decrypt(bytes));
        }
	}

    public class PushEncryptor
    {        
        /// <summary>
        /// Its UTF-8 bytes become the AES key. Encrypt and Decrypt in this class share it, so a
        /// string from one decodes only with the other.
        /// </summary>
        private static string key = "YOUR_16_BYTE_KEY";

        // 푸시 패킷 Enc
        public static string Encrypt(string Input)
        {
            // The pipeline is UTF-8 bytes, then AES-CBC with PKCS7, then base64. PKCS7 always adds
            // padding, so the output rounds the input up to the next whole 16-byte block: 5 bytes
            // become 16 (24 base64 characters), and exactly 16 become 32 (44 characters).
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = System.Text.Encoding.UTF8.GetBytes(key);
            // Decrypt sets the same 16 IV bytes; both sides must use identical bytes or the first
            // block will not decode.
            byte[] temp = { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
            aes.IV = temp;

            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            using (var ms = new System.IO.MemoryStream())
            {
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = System.Text.Encoding.UTF8.GetBytes(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }

                // ToArray runs only after the inner using has closed the CryptoStream, because
                // closing it flushes the final padded block into ms; reading earlier would lose
                // that block.
                xBuff = ms.ToArray();
            }

            string Output = Convert.ToBase64String(xBuff);
            return Output;
        }

        // 푸시 패킷 Dec
        public static string Decrypt(string Input)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = System.Text.Encoding.UTF8.GetBytes(key);
            byte[] temp = { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
            aes.IV = temp;


            // Base64 never contains spaces, so this only restores '+' signs that arrived as
            // spaces, as happens when base64 passes through URL form decoding.
            Input = Input.Replace(" ", "+");
            // With no arguments, CreateDecryptor uses the Key and IV just assigned.
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;
            using (var ms = new System.IO.MemoryStream())
            {
                // Invalid base64 throws FormatException. A wrong key or corrupted data usually
                // fails the padding check and throws CryptographicException when this CryptoStream
                // is closed.
                using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = Convert.FromBase64String(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }

                xBuff = ms.ToArray();
            }

            Input = System.Text.Encoding.UTF8.GetString(xBuff);
            return Input;
        }
    }

    /// <summary>
    /// Uses the same AES-CBC, PKCS7 and base64 scheme as PushEncryptor but reads its own key field.
    /// Version-check strings and push strings can be exchanged between the two classes only if both
    /// keys hold the same text.
    /// </summary>
    public class VersionEncryptor
    {
        private static string key = "YOUR_16_BYTE_KEY";

        // 버전체크 Enc
        public static string Encrypt(string Input)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = System.Text.Encoding.UTF8.GetBytes(key);
            byte[] temp = { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
            aes.IV = temp;

            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            using (var ms = new System.IO.MemoryStream())
            {
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = System.Text.Encoding.UTF8.GetBytes(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }

                xBuff = ms.ToArray();
            }

            string Output = Convert.ToBase64String(xBuff);
            return Output;
        }

        // 버전체크 Dec
        public static string Decrypt(string Input)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = System.Text.Encoding.UTF8.GetBytes(key);
            byte[] temp = { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
            aes.IV = temp;


            // This is the same space-to-plus repair as in PushEncryptor.Decrypt, for base64 that
            // passed through URL form decoding.
            Input = Input.Replace(" ", "+");
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;
            using (var ms = new System.IO.MemoryStream())
            {
                using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = Convert.FromBase64String(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }

                xBuff = ms.ToArray();
            }
            Input = System.Text.Encoding.UTF8.GetString(xBuff);
            return Input;
        }
    }
}
