// The start (not part of the game): the prefabs the jobs load, registered by their Resources paths as blank
// placeholders (see PrefabBuilder): the popups of UIPopupResource's list under UI/PrefabsNew (the tutorials
// under UI/PrefabsNew/Tutorial, where LoadResource looks next). What a popup's code needs beyond the generic
// part (array lengths, named clips, list slots) is added here.
using System;
using UnityEngine;
using static Olympic.Host.PrefabBuilder;

namespace Olympic.Host
{
    public static class Prefabs
    {
        public static void Register()
        {
            Popup("PanelTop", typeof(UIPopupPanelTopBar));
            Popup("PanelNavi", typeof(UIPopupPanelNavi), c => NaviIcons((UIPopupPanelNavi)c));
            Popup("PanelWebView", typeof(UIPopupPanelWebView));
            Popup("PanelPause", typeof(UIPopupPanelIngamePause));
            // The score goes up as its in clip ends.
            Popup("PanelMedalAward", typeof(UIPopupPanelMedalAward), c =>
            {
                Elements(c, "objectMedals", 4);
                Clip(((UIPopupPanel)c).animationObject, "In", ClipLength, "onUpScoreOffest", ClipLength);
            });
            Popup("PanelMedalRanking", typeof(UIPopupPanelMedalRanking));
            Popup("PanelSelectSport", typeof(UIPopupPanelSelectSport), MenuPanel);
            Popup("PanelEquipSelect", typeof(UIPopupPanelEquipSelet));
            // The player and the one passed (GameFinish gives the two).
            Popup("PanelRankingChange", typeof(UIPopupPanelRankingChange), c => Elements(c, "rankSlot", 2));
            // A button for each language, in the order of CommonDefine.LanguageType.
            Popup("PanelPopupLanguageSelect", typeof(UIPopupPanelLanguageSelect), c => Elements(c, "languageButton", (int)CommonDefine.LanguageType.Count));
            // Its two boost slots (a struct each, which the generic builder leaves empty).
            Popup("PanelHUDItemEffect", typeof(UIPopupPanelHUDItemEffect), c =>
            {
                UIPopupPanelHUDItemEffect.ItemInformation[] items = new UIPopupPanelHUDItemEffect.ItemInformation[2];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].objectItem = Child(c.gameObject, "objectItem" + i);
                    items[i].spriteItem = Child<UISprite>(items[i].objectItem, "spriteItem");
                    items[i].labelItem = Child<UILabel>(items[i].objectItem, "labelItem");
                }
                ((UIPopupPanelHUDItemEffect)c).itemInformation = items;
            });
            Popup("PanelLevelChange", typeof(UIPopupPanelLevelChange));
            Popup("PanelMsgItem", typeof(UIPopupPanelPackagePopup));
            Popup("PanelPopupCredits", typeof(UIPopupPanelCredits));
            Popup("PanelMsgStamina", typeof(UIPopupPanelMsgStamina));
            Popup("PanelHUDResult", typeof(UIPopupPanelHUDResult));
            // Its clips picked by the score: those of the timed sports (0-4), whose code shows the score
            // at once, and those of the point sports (5-16), which show it as they play.
            Popup("PanelHUDTournamentResult", typeof(UIPopupPanelHUDTournamentResult), c =>
            {
                Elements(c, "players", 2);
                Animation animation = ((UIPopupPanel)c).animationObject;
                for (int i = 0; i < 17; i++)
                {
                    if (i < 5)
                    {
                        Clips(animation, 1f, "Clip" + i);
                    }
                    else
                    {
                        Clip(animation, "Clip" + i, 1f, "OnEventResult", 0.5f);
                    }
                }
                Clips(animation, "In", "Out");
            });
            Popup("PanelHUDTournament", typeof(UIPopupPanelHUDTournament), c =>
            {
                Elements(c, "players", 2);
                Elements(c, "spriteItem", 2);
                Animation hurryUp = Get<GameObject>(c, "msgHurryUp").AddComponent<Animation>();
                hurryUp.clip = Clip(hurryUp, "HurryUp", 5f);
            });
            // The bracket of four, and the calls it plays for the stage.
            Popup("PanelHUDInOutro4P", typeof(UIPopupPanelHUDInOutro4P), c =>
            {
                Elements(c, "slots", IngameRankingSystem.TOTAL_PLAYER_COUNT);
                SportAudio(c);
            });
            Popup("PanelHUDInOutro2P3D", typeof(UIPopupPanelHUDInOutro2P), c => Elements(c, "slots", 2));
            Popup("PanelHUDInOutro4P3D", typeof(UIPopupPanelHUDInOutro4P3D));
            Popup("PanelHUDSkeet", typeof(UIPopupPanelSkeetHUD));
            Popup("PanelHUDSkeetResult", typeof(UIPopupPanelSkeetHUDResult));
            Popup("PanelHUDInOutroSkeet", typeof(UIPopupPanelSkeetHUDInOutro));
            Popup("PanelHUDFootball", typeof(UIPopupPanelFootballHUD));
            Popup("PanelHUDArchery", typeof(UIPopupPanelArcheryHUD));
            Popup("PanelHUDArcheryResult", typeof(UIPopupPanelArcheryHUDResult));
            Popup("PanelHUDFinish", typeof(UIPopupPanel));
            // The sport starts when the eyecatch's in clip ends.
            Popup("PanelEyecatchSport3D", typeof(UIPopupPanelEyecatch), c => Clip(((UIPopupPanel)c).animationObject, "In", 1.5f, "OnEyecatchFinish", 1.5f));
            Popup("PanelWelcome3D", typeof(UIPopupPanelWelcome));
            Popup("PanelMsgBox", typeof(UIPopupPanelMessageBox));
            Popup("PanelMsgBoxQuit", typeof(UIPopupPanelMsgBoxQuit));
            Popup("PanelLoading", typeof(UIPopupPanel));
            // It finds its character sprite and speech label by name, and waits out its default clip.
            Popup("PanelSportsReady", typeof(UIPopupPanelSportsReady), c =>
            {
                Child<UISprite>(c.gameObject, "SpriteNPC_Character");
                Child<UILabel>(c.gameObject, "Label");
                Animation animation = c.GetComponent<Animation>();
                animation.clip = animation.GetClip("Clip0");
            });
            Popup("PanelPaymentSuccess", typeof(UIPopupPanelPaymentSuccess));
            Popup("Tutorial/PanelTutorial_BasketBall3D", typeof(UIPopupPanel));
            Popup("Tutorial/PanelTutorial_Skeet3D", typeof(UIPopupPanel));
            Popup("Tutorial/PanelTutorial_Football3D", typeof(UIPopupPanel));
            Popup("Tutorial/PanelTutorial_Tennis3D", typeof(UIPopupPanel));
            Popup("Tutorial/PanelTutorial_Archery3D", typeof(UIPopupPanel));
            Popup("Tutorial/PanelTutorial_TableTennis3D", typeof(UIPopupPanel));
            Popup("PanelPopupNation", typeof(UIPopupPanelNationCurrent));
            // A row of four nations a slot.
            Popup("PanelPopupNationSelect", typeof(UIPopupPanelNationSelect), c => Elements(Slot<UINationSelectSlotContent>(c, "uiWrapContentList"), "m_slotNation", 4));
            Popup("PanelPopupAccountChange", typeof(UIPopupPanelAccountChange));
            // A best-score row for each sport.
            Popup("PanelPopupProfile", typeof(UIPopupPanelProfile), c => Elements(c, "slots", 6));
            Popup("PanelPopupProfileEdit", typeof(UIPopupPanelProfileEdit));
            Popup("PanelPopupMsg", typeof(UIPopupPanelMsg));
            // The portraits go round, left to right.
            Popup("PanelPopupImgSelect", typeof(UIPanelPopupProfileImgSelect), c =>
            {
                UIWrapContentsList list = Get<UIWrapContentsList>(c, "uiWrapContentList");
                list.isVertical = false;
                list.isRepect = true;
                Slot<UIPortraitListSlot>(c, "uiWrapContentList");
            });
            // A row for each sport, in the order of eSport.
            Popup("PanelPopupLastRanking", typeof(UIPopupPanelLastRanking), c => Elements(c, "m_sportInformation", 6));
            Popup("PanelReward", typeof(UIPanelPopupRewardCenter), MenuPanel);
            // Rows of three friends.
            Popup("PanelPopupSendStamina", typeof(UIPanelPopupSendStamina), c => Elements(Slot<UIFriendListWrapSlot>(c, "uiWrapContentList"), "m_arrChildContents", 3));
            Popup("PanelPopupCP", typeof(UIPopupPanelCrossPromotion));
            // A slot for each sport's equipment; its portrait starts as a blank texture, whose name the
            // slot clears.
            Popup("PanelItemEquip", typeof(UIPanelPopupEquipItem), c =>
            {
                MenuPanel(c);
                Each<EquipSlotContent>(c, "arrObjectSlotContent", 6, (slot, i) => Get<UITexture>(slot, "texturePortrait").mainTexture = new Texture2D(1, 1));
            });
            Popup("PanelPopupReview", typeof(UIPanelPopupReview));
            Popup("PanelPopupBuy", typeof(UIPopupPanelBuy));
            Popup("DummyPanelIngameLevelSelect", typeof(UIPopupPanelIngameLevelSelect));
            Popup("PanelTitle", typeof(UIPopupPanelTitle));
            // Its two tabs: the pebble packs above the list of packages, and the stamina packs.
            Popup("PanelShop", typeof(UIPopupPanelShop), c =>
            {
                MenuPanel(c);
                Clips(Get<Animation>(c, "animationTab"), "ShopTab1Idle", "ShopTab2Idle", "ShopTab1On", "ShopTab2On");
                UIShopPebble pebble = Get<UIShopPebble>(c, "uiShopPebble");
                Elements(pebble, "pebbleSlot", 3);
                Slot<UIShopPackageSlot>(pebble, "uiWrapContentsList");
                Elements(Get<UIShopStamina>(c, "uiShopStamina"), "slots", 2);
            });
            // The system and friend tabs each list their mail.
            Popup("PanelMail", typeof(UIPopupPanelMailBox), c =>
            {
                MenuPanel(c);
                Clips(Get<Animation>(c, "animationTab"), "MailTab1Idle", "MailTab2Idle", "MailTab1On", "MailTab2On");
                Slot<UIMailBoxSystemSlot>(Get<UIMailBoxSystem>(c, "uiShopSystem"), "uiWrapContentsList");
                Elements(Slot<UIMailBoxFriendSlot>(Get<UIMailBoxFriend>(c, "uiShopFriend"), "uiWrapContentsList"), "textureProfiles", 3);
            });
            Popup("PanelPopupOption", typeof(UIPopupPanelOption));
            // Four tabs, the three top rankers above the list, and the sport carousel: all sports, then
            // each sport, each with its slide clips. The Facebook prompt holds its login button, the
            // too-few-medals notice its text.
            Popup("PanelPopupWorldRanking", typeof(UIPopupPanelWorldRanking), c =>
            {
                MenuPanel(c);
                Get<GameObject>(c, "m_btnFBLogin").transform.parent = Get<GameObject>(c, "m_objFacebook").transform;
                Get<UILabel>(c, "m_RankingListRequiresMedal").transform.parent = Get<GameObject>(c, "m_objNotAssignedRanking").transform;
                Slot<UIFriendRankingListSlotContent>(c, "uiWrapContentList");
                Each<UICustomAnimationObject>(c, "m_animObject", (int)ERankTab.eCount, (tab, i) => tab.tab = (ERankTab)i);
                Elements(c, "m_TopRanker", 3);
                Each<GameObject>(c, "sportObject", 7, (sport, i) => Clips(sport.AddComponent<Animation>(),
                    "RankingListContinetIdle1", "RankingListContinetIdle2", "RankingListContinetIdle3", "RankingListContinetIdle4",
                    "RankingListContinetNext1", "RankingListContinetNext2", "RankingListContinetNext3", "RankingListContinetNext4",
                    "RankingListContinetPrev1", "RankingListContinetPrev2", "RankingListContinetPrev3", "RankingListContinetPrev4"));
            });

            // The blank portrait that profile pictures start as, read for its size.
            EngineLoop.RegisterAsset("UI/Textures/Temp_Profile/IconUser", () => new Texture2D(128, 128));

            // Each sport's characters and what its popups need beyond the above.
            ArcheryScene.RegisterPrefabs();
            BasketballScene.RegisterPrefabs();
            ClayShootingScene.RegisterPrefabs();
            SoccerScene.RegisterPrefabs();
            TableTennisScene.RegisterPrefabs();
            TennisScene.RegisterPrefabs();
        }

        /// <summary>
        /// A menu panel of Mainmenu, whose Update takes the back key for it: the panel does not close
        /// itself on the key.
        /// </summary>
        public static void MenuPanel(Component panel)
        {
            ((UIPopupPanel)panel).isAddOutFromButton = false;
        }

        /// <summary>
        /// The navigation's icons, one for each UINaviIcon.IconOrder in the enum's order, with the clips
        /// they play.
        /// </summary>
        public static void NaviIcons(UIPopupPanelNavi navi)
        {
            Each<UINaviIcon>(navi, "uiNaviIcon", (int)UINaviIcon.IconOrder.Count, (icon, i) =>
            {
                icon.iconOrder = (UINaviIcon.IconOrder)i;
                Clips(icon.gameObject.AddComponent<Animation>(), Get<string[]>(icon, "m_animationName"));
            });
        }

        /// <summary>
        /// A stage call of each sport (the clips are indexed by sport) that an intro popup plays.
        /// </summary>
        public static void SportAudio(Component popup)
        {
            UIPopupPanelActiveSportAudio audio = popup.gameObject.AddComponent<UIPopupPanelActiveSportAudio>();
            int sports = System.Enum.GetValues(typeof(Olympic.Common.eSport)).Length;
            Elements(audio, "audio3rd", sports);
            Elements(audio, "audioFinal", sports);
            Elements(audio, "audioSemiFinal", sports);
        }
    }
}
