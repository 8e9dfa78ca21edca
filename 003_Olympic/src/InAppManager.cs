/*
 * Queues purchase records, each a ProductID and Signature pair, and persists the queue as JSON
 * under the key PurchaseInfo in one file in Application.temporaryCachePath. PurchaseDataSave
 * writes the queue plus, unless restoring, the current ProductID and Signatrue values, which it
 * also appends to the queue; PurchaseDataLoad parses the file back into it. RestoreConsumProduct
 * takes records off the front, and results go out through the static PurchaseCompleteEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using MiniJSON;

public class InAppManager : MonoBehaviour
{
	
	#region variable
	
	private const string SendPaymentKey = "SendPaymentInfo";
	private static InAppManager ms_instance;
	private List<Dictionary<string, object>> m_listdictPruchaseData = new List<Dictionary<string, object>>(); 
	
	private string m_strProductID = string.Empty;
	private string m_strSignature = string.Empty;
	
	public static event System.Action<bool, int, string> PurchaseCompleteEvent;
	/// <summary>
	/// Lazily finds an InAppManager in the scene, or else creates a persistent GameObject carrying
	/// an InAppListener and a new InAppManager.
	/// </summary>
	public static InAppManager Instance
	{
		get
		{
			if(null == ms_instance)
			{
				ms_instance = FindObjectOfType(typeof(InAppManager)) as InAppManager;
				if (null == ms_instance)
				{
					GameObject ingameManager = new GameObject("InAppManager");
					
					DontDestroyOnLoad(ingameManager);
					ingameManager.AddComponent<InAppListener>();
					ms_instance = ingameManager.AddComponent<InAppManager>();
				}
			}
			return ms_instance;
		}
	}
	#endregion
	
	#region UnityMehtod
	void Awake()
	{
		
	}
	
	#endregion
	
	#region Public
	public void Init()
	{
		
	}
	
	public void ConsumPurchase(string productId)
	{
	
	}
	
	public void RestoreConsumProduct(string platformToken, string uId)
	{
		// Returns on an empty queue; otherwise removes the oldest record, at index 0.
		if(m_listdictPruchaseData.Count <= 0)
			return;
		
		
		Dictionary<string, object> dictData = m_listdictPruchaseData[0];
		m_listdictPruchaseData.RemoveAt(0);
		
		string sig = System.Convert.ToString(dictData["Signature"]);
	
	}
	
	int IntRound(int iValue, int iRound)
	{	//iRound : 100 // 120 ==> 200 123 ==> 200
		// Rounds up to a multiple of iRound, which must be nonzero: 123 with 100 gives
		// (123+99)/100 = 2, times 100 = 200; exact multiples stay unchanged.
		return ((iValue + iRound - 1) / iRound) * iRound;
	}
	
	int IntRoundSports(int ivalue)
	{
		// Step grows with magnitude: tens up to 9999, hundreds up to 99999, thousands up to
		// 999999, so 12345 becomes 12400; anything larger returns -1.
		if( 9999 >= ivalue )
			return IntRound(ivalue , 10);
		else if( 99999 >= ivalue )
			return IntRound(ivalue , 100);
		else if( 999999 >= ivalue )
			return IntRound(ivalue , 1000);
		else 
			return -1;
	}


	#endregion
	
	#region InAppPurchase 

	/// <summary>
	/// Purchases the error.
	/// </summary>
	public void PurchaseError()
	{
		// Raises a failure with error code 0 and no response data.
		if( PurchaseCompleteEvent != null)
			PurchaseCompleteEvent( false , 0, null);
	}
	public void PurchaseComplete(bool isSuccess, int errorCode, string responseData)
	{
		if( PurchaseCompleteEvent != null)
			PurchaseCompleteEvent( isSuccess , errorCode, responseData);
	}
	
	public void PurchaseDataLoad()
	{
		string strPath = GetPruchaseDataFilePath();
		
		// A missing file or empty content leaves the queue as is; loaded records are appended to
		// it.
		if (File.Exists(strPath)) 
		{
			byte[] data = System.IO.File.ReadAllBytes(strPath);
			string strResult = Utility.ToString(data);
			
			if(false == string.IsNullOrEmpty(strResult))
				LoadJson(strResult);
			return;
		}
		return;
	}
	
	private void LoadJson(string json)
	{
		Dictionary<string, object> dictParse = Json.Deserialize(json) as Dictionary<string, object>;	
		
		object arrayValue;
		if(true == dictParse.ContainsKey("PurchaseInfo")&& dictParse.TryGetValue("PurchaseInfo", out arrayValue))
		{
			List<object> array = (List<object>)arrayValue;
			
			foreach(Dictionary<string, object> dictItem in array)
			{
				Dictionary<string, object> dictData = new Dictionary<string, object>();
				// A missing key keeps the previous record's value, since ProductID and Signatrue
				// carry each field; loading therefore also overwrites those properties.
				if(dictItem.ContainsKey("ProductID"))
					ProductID = System.Convert.ToString(dictItem["ProductID"]);
				if(dictItem.ContainsKey("Signature"))
					Signatrue = System.Convert.ToString(dictItem["Signature"]);
				dictData.Add("ProductID",ProductID);
				
				dictData.Add("Signature",Signatrue);
				
				m_listdictPruchaseData.Add(dictData);
			}
		}
	}
	
	public void PurchaseDataSave(bool bRestore = false)
	{
		string strPath = GetPruchaseDataFilePath();
		byte[] data	   = Utility.ToByteArray(MakeJson(bRestore));
		
		// FileMode.Create truncates any existing file, so each save rewrites the whole queue.
		FileStream fileStream = new FileStream(strPath, FileMode.Create); // 텍스트 파일 Write 초기화
		if( fileStream != null)
		{
			fileStream.Write(data,0,data.Length);
			fileStream.Close();
		}
	}
	
	private string MakeJson(bool bRestore = false)
	{
		Dictionary<string, object> dictWrite		   = new Dictionary<string, object>();
		Dictionary<string, object> dictData 		   = new Dictionary<string, object>();
		List<Dictionary<string, object>> listdictRecord= new List<Dictionary<string, object>>();
		
		// 정보 구성
		if(m_listdictPruchaseData.Count > 0)
		{	
			foreach(Dictionary<string, object> dictItem in m_listdictPruchaseData)
			{
				listdictRecord.Add(dictItem);
			}
		} 
		
		// A normal save queues the current pair in memory too, so a later restore save persists it
		// again without adding a duplicate.
		if(false == bRestore)
		{
			dictData.Add("ProductID",ProductID);
			dictData.Add("Signature",Signatrue);
			
			listdictRecord.Add(dictData);
			m_listdictPruchaseData.Add(dictData);
		}
		
		dictWrite.Add("PurchaseInfo",listdictRecord);
		
		// Write Json
		return Json.Serialize(dictWrite);
	}
	
	private string GetPruchaseDataFilePath()
	{
		const 	  string PruchaseDataKey = "PurcahseFaileData";
		return Path.Combine(Application.temporaryCachePath, PruchaseDataKey);
	}
	
	private string GetSendPaymentInfoFilePath()
	{
		const 	  string PruchaseDataKey = SendPaymentKey;
		return Path.Combine(Application.temporaryCachePath, PruchaseDataKey);
	}
	
	public bool isValidationFaileData()
	{
		// True while records are queued; with none, the saved file is deleted before returning
		// false.
		if(m_listdictPruchaseData.Count > 0)
		{
			return true;
		}
		
		string strPath = GetPruchaseDataFilePath();
		if(File.Exists(strPath))
		{
			File.Delete(strPath);
		}
		
		return false;
	}
	
	
	#endregion
	
	#region Accessor
	
	public string Signatrue
	{
		get
		{
			return m_strSignature;
		}
		set
		{
			m_strSignature = value;
		}
	}
	
	
	public string ProductID
	{
		get
		{
			return m_strProductID;
		}
		set
		{
			m_strProductID = value;
		}
	}
	
	#endregion 
}
