/*
 * Confirmation popup whose single OK button closes the panel through Out.
 */
using MiniJSON;
using UnityEngine;

public class UIPopupPanelPaymentSuccess : UIPopupPanel
{
    [SerializeField]
    GameObject btnOk;

    void Awake()
    {
        // Assigns with = rather than +=, which replaces any click handler already registered on
        // this button.
        UIEventListener.Get(btnOk).onClick = OnClickFunction;
    }

    void OnClickFunction(GameObject go)
    {
        if (btnOk == go)
        {
            Out();
        }
    }
}
