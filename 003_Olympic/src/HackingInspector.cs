/*
 * Provides a persistent singleton that shows a localized hacking warning in an OK popup through
 * MessageBoxManager.
 */
using UnityEngine;

public class HackingInspector : MonoBehaviour
{

	#region Properties	
	
	public static HackingInspector Instance
	{
		get
		{
			if(null == m_Instance)
			{
				// Reuses a scene instance first; only a newly created object survives scene loads
				// through DontDestroyOnLoad.
				m_Instance = FindObjectOfType(typeof(HackingInspector)) as HackingInspector;
				
				if(null == m_Instance)
				{
					GameObject newGameObject = new GameObject("HackingInspector");
					
					DontDestroyOnLoad(newGameObject);
					
					m_Instance = newGameObject.AddComponent<HackingInspector>();
				}
			}
			
			return m_Instance;
		}
	}
	
	#endregion
	
	
	#region OverrideMethod
	
	#endregion
	
	
	#region OtherPublicMethod
	
	public void Init()
	{
		
	}
	
	
	public void Messenger(string message)
	{
		MessageBoxManager.Instance.PlayOkPopup(Localization.Get("MessageBox_HackingWarningMessage"));
	}
	
	#endregion
	
	private static HackingInspector m_Instance;
}
