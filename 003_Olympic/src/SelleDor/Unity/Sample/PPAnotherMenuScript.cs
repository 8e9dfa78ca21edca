/*
 * Sample Unity menu that drives PPPlugController from two columns of immediate-mode buttons and
 * logs whatever comes back. Start subscribes six controller events and OnDestroy removes the same
 * six, so the controller singleton reaches this behaviour only while it lives. Each button starts
 * one controller call with a PPEventHandler whose first lambda logs the success message and whose
 * second logs the failure message. Only the retry-purchase event does more than log: it parses its
 * JSON and finishes the transaction. Pressing the scene button loads another scene, which destroys
 * this object and runs the unsubscription.
 */
using UnityEngine;
using SelleDor.Unity.Sample;
using System.Collections.Generic;
using DesignTool.Client;

namespace SelleDor.Unity.Sample
{
    public class PPAnotherMenuScript : MonoBehaviour
    {
        private Vector2 scrollPosition = new Vector2(0, 0);

        // Use this for initialization
        void Start()
        {
            // Subscriptions made here are mirrored one-for-one in OnDestroy; an event added here
            // without a matching removal there would leave the controller calling into a destroyed
            // behaviour after a scene change.
            PPPlugController.Instance.OnProfileChange += this.OnProfileChange;
            PPPlugController.Instance.OnViewClose += this.OnViewClose;
            PPPlugController.Instance.OnRetryPurchase += this.OnRetryPurchase;
            PPPlugController.Instance.OnRetryUnfinishedPurchaseStart += this.OnRetryUnfinishedPurchaseStart;
            PPPlugController.Instance.OnRetryUnfinishedPurchaseEnd += this.OnRetryUnfinishedPurchaseEnd;
            PPPlugController.Instance.OnIncompletePurchase += this.OnIncompletePurchase;
        }

        void OnDestroy()
        {
            // Removes exactly the handlers Start added, using the same method groups so the
            // delegates compare equal and are actually detached.
            PPPlugController.Instance.OnProfileChange -= this.OnProfileChange;
            PPPlugController.Instance.OnViewClose -= this.OnViewClose;
            PPPlugController.Instance.OnRetryPurchase -= this.OnRetryPurchase;
            PPPlugController.Instance.OnRetryUnfinishedPurchaseStart -= this.OnRetryUnfinishedPurchaseStart;
            PPPlugController.Instance.OnRetryUnfinishedPurchaseEnd -= this.OnRetryUnfinishedPurchaseEnd;
            PPPlugController.Instance.OnIncompletePurchase -= this.OnIncompletePurchase;
        }

        private void OnProfileChange(string msg)
        {
            PPUtils.Log("OnProfileChange", msg);
        }

        private void OnViewClose(string msg)
        {
            PPUtils.Log("OnViewClose", msg);
        }

        /// <summary>
        /// Responds to the controller's retry request by completing the purchase it describes. The
        /// message must be a JSON object whose "value" member is itself an object carrying
        /// "transaction_id" and "pay_id". For example,
        /// {"value":{"transaction_id":"t1","pay_id":"p1"}} leads to FinishPurchase("t1", "p1").
        /// </summary>
        private void OnRetryPurchase(string msg)
        {
            PPUtils.Log("OnRetryPurchase2", msg);

            var json = JSON.FromJson<Dictionary<string, object>>(msg);
            // A missing "value" key throws KeyNotFoundException from the dictionary indexer before
            // FinishPurchase is reached.
            var value = json["value"] as Dictionary<string, object>;

            // The as cast yields null for a non-string value, so a numeric id reaches
            // FinishPurchase as null.
            string transactionId = value["transaction_id"] as string;
            string storeProductId = value["pay_id"] as string;
            PPPlugController.Instance.FinishPurchase(transactionId, storeProductId);
        }

        private void OnRetryUnfinishedPurchaseStart(string msg)
        {
            PPUtils.Log("OnRetryUnfinishedPurchaseStart", msg);
        }

        private void OnRetryUnfinishedPurchaseEnd(string msg)
        {
            PPUtils.Log("OnRetryUnfinishedPurchaseEnd", msg);
        }

        private void OnIncompletePurchase(string msg)
        {
            PPUtils.Log("OnIncompletePurchase", msg);
        }

        /// <summary>
        /// IMGUI calls this several times per frame (layout, repaint and input events), so styles
        /// and rectangles are rebuilt on every call. A button's block runs only on the call where
        /// GUI.Button reports a click.
        /// </summary>
        void OnGUI()
        {
            GUIStyle labelStyle = new GUIStyle("label");
            GUIStyle buttonStyle = new GUIStyle("button");

            GUIStyle titleStyle = new GUIStyle("label");
            titleStyle.fontSize = 30;
            titleStyle.fontStyle = FontStyle.Bold;

            int buttonWidth, buttonHeight, buttonFontSize;
            // Font size, button width and button height all come from
            // PPMenuScript.CalculateUIProperty, so sizing follows that helper's output rather than
            // values set here.
            PPMenuScript.CalculateUIProperty(out buttonFontSize, out buttonWidth, out buttonHeight);

            int startY = 50;
            // Row step: with buttonHeight 60, paddingY is 80, so the left column's buttons sit at
            // y 50, 130, 210 and so on, with 20-pixel gaps.
            int paddingY = buttonHeight + 20;

            labelStyle.fontSize = buttonFontSize;
            buttonStyle.fontSize = buttonFontSize;

            GUI.Label(new Rect(10, 0, Screen.width, 50), "This is another sample scene", titleStyle);

            // aRect is reused for every button and each later button only moves it down by
            // paddingY, so inserting a button shifts all those below it.
            Rect aRect = new Rect(20, startY, buttonWidth, buttonHeight);
            if (GUI.Button(aRect, "CheckPublisherPolicy", buttonStyle))
            {
                PPPlugController.Instance.CheckPublisherPolicy(new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("CheckPublisherPolicy suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("CheckPublisherPolicy fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "autologinWithSNS", buttonStyle))
            {
                PPPlugController.Instance.AutologinWithSNS(new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("autologinWithSNS suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("autologinWithSNS fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByGuest", buttonStyle))
            {
                PPPlugController.Instance.LoginByGuest(new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginByGuest suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginByGuest fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByFacebook", buttonStyle))
            {
                PPPlugController.Instance.LoginBySNS(Constants.ServiceProvider.facebook, new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginBySNS suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginBySNS fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByGoogle", buttonStyle))
            {
                PPUtils.Log("[OnGUI]::loginByGoogle");
                PPPlugController.Instance.LoginBySNS(Constants.ServiceProvider.google, new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginBySNS suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginBySNS fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByNaver", buttonStyle))
            {
                PPUtils.Log("[OnGUI]::loginByNaver");
                PPPlugController.Instance.LoginBySNS(Constants.ServiceProvider.naver, new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginBySNS suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginBySNS fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByKakao", buttonStyle))
            {
                PPUtils.Log("[OnGUI]::loginByKakao");
                var kakaoToken = "access token from kakao";
                // This overload takes a token string between the provider and the handler, unlike
                // the three provider buttons above.
                PPPlugController.Instance.LoginBySNS(Constants.ServiceProvider.kakao, kakaoToken, new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginBySNS suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginBySNS fail: ", msg);
                    }
                ));
            }

            // Second column: x moves just right of the screen's midpoint and y resets to startY,
            // so its rows line up with the left column's. For example, an 800-pixel-wide screen
            // puts it at x 420.
            aRect.x = Screen.width / 2 + 20;
            aRect.y = startY;
            if (GUI.Button(aRect, "change scene to main scene", buttonStyle))
            {
                // The scene must be in the build settings to load by name; loading it destroys
                // this object, which triggers OnDestroy.
                Application.LoadLevel("PPSampleScene");
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "grantPermissions", buttonStyle))
            {
                PPUtils.Log("[OnGUI]::grantPermissions");

                // The returned array is treated as the permissions still to be granted, and only
                // that array is passed on.
                var permissionsToGrant = PPPlugController.Instance.HasPermissions(new Constants.Android.Permission[] {
                    Constants.Android.Permission.CAMERA,
                    Constants.Android.Permission.READ_PHONE_STATE,
                    Constants.Android.Permission.GET_ACCOUNTS,
                });

                // When the array is empty no request is made, so neither callback runs and only
                // the line logged above appears.
                if (permissionsToGrant.Length > 0)
                {
                    PPPlugController.Instance.GrantPermissions(permissionsToGrant, new PPEventHandler(
                        msg =>
                        {
                            PPUtils.Log("grant permissions suc: ", msg);
                        },
                        msg =>
                        {
                            PPUtils.Log("grant permission fail: ", msg);
                        }
                    ));
                }
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginBySNS with access token", buttonStyle))
            {
                PPPlugController.Instance.LoginBySNS(Constants.ServiceProvider.facebook, "access token", new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginBySNS with access token suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginBySNS with access token fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByMemberChoice", buttonStyle))
            {
                PPPlugController.Instance.LoginByMemberChoice(1234L, new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginByMemberChoice suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginByMemberChoice fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "loginByAccessToken", buttonStyle))
            {
                var accessToken = "my access token";
                PPPlugController.Instance.LoginByAccessToken(accessToken, new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("loginByAccessToken suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("loginByAccessToken fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "logoutWithSNS", buttonStyle))
            {
                PPPlugController.Instance.LogoutWithSNS(new PPEventHandler(
                    msg =>
                    {
                        PPUtils.Log("logoutWithSNS suc: ", msg);
                    },
                    msg =>
                    {
                        PPUtils.Log("logoutWithSNS fail: ", msg);
                    }
                ));
            }

            aRect.y += paddingY;
            if (GUI.Button(aRect, "setAdvertisePolicy", buttonStyle))
            {
                // Reads both current advertise flags so the button can toggle them.
                bool isAd = PPPlugController.Instance.IsAdvertiseTerm();
                bool isNight = PPPlugController.Instance.IsAdvertiseNightTerm();

                // Writes both flags inverted: isAd true and isNight false becomes
                // SetAdvertisePolicy(false, true), and a second press restores the original pair.
                PPPlugController.Instance.SetAdvertisePolicy(!isAd, !isNight);
            }
        }
    }
}
