using UnityEngine;

public class Initialize : MonoBehaviourObject {

	void Awake()
	{

	}

	// Use this for initialization
	void Start ()
    {
        // The inspector is initialised before the first popup opens.
        HackingInspector.Instance.Init();
        // The mailbox popup opens at startup; the returned panel is not used.
        UIPopupPanelMailBox _mailPanel = UIPopupPanelManager.PlayPopup<UIPopupPanelMailBox>( PopupAttribute.None );
    }
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
