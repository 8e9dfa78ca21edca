// The "share one, friend one" panel of the share popup (UIPopupPanelShareOne.shareOneFriendOne): a
// scene component the popup holds; the popup reads nothing from it.

using UnityEngine;

public class ShareOneFriendOne : MonoBehaviour
{
}
