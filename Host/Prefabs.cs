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
            Popup("PanelNavi", typeof(UIPopupPanelNavi));
            Popup("PanelWebView", typeof(UIPopupPanelWebView));
            Popup("PanelPause", typeof(UIPopupPanelIngamePause));
            Popup("PanelMedalAward", typeof(UIPopupPanelMedalAward), c => Elements(c, "objectMedals", 4));
            Popup("PanelMedalRanking", typeof(UIPopupPanelMedalRanking));
            Popup("PanelSelectSport", typeof(UIPopupPanelSelectSport));
            Popup("PanelEquipSelect", typeof(UIPopupPanelEquipSelet));
            // The player and the one passed (GameFinish gives the two).
            Popup("PanelRankingChange", typeof(UIPopupPanelRankingChange), c => Elements(c, "rankSlot", 2));
            Popup("PanelPopupLanguageSelect", typeof(UIPopupPanelLanguageSelect));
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
            });
            // The bracket of four, with the cheer for each sport (indexed by eSport - 1).
            Popup("PanelHUDInOutro4P", typeof(UIPopupPanelHUDInOutro4P), c =>
            {
                Elements(c, "slots", 4);
                UIPopupPanelActiveSportAudio audio = c.gameObject.AddComponent<UIPopupPanelActiveSportAudio>();
                Elements(audio, "audio3rd", 6);
                Elements(audio, "audioFinal", 6);
                Elements(audio, "audioSemiFinal", 6);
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
            Popup("PanelPopupProfile", typeof(UIPopupPanelProfile));
            Popup("PanelPopupProfileEdit", typeof(UIPopupPanelProfileEdit));
            Popup("PanelPopupMsg", typeof(UIPopupPanelMsg));
            Popup("PanelPopupImgSelect", typeof(UIPanelPopupProfileImgSelect), c => Slot<UIPortraitListSlot>(c, "uiWrapContentList"));
            Popup("PanelPopupLastRanking", typeof(UIPopupPanelLastRanking));
            Popup("PanelReward", typeof(UIPanelPopupRewardCenter));
            Popup("PanelPopupSendStamina", typeof(UIPanelPopupSendStamina));
            Popup("PanelPopupCP", typeof(UIPopupPanelCrossPromotion));
            Popup("PanelItemEquip", typeof(UIPanelPopupEquipItem));
            Popup("PanelPopupReview", typeof(UIPanelPopupReview));
            Popup("PanelPopupBuy", typeof(UIPopupPanelBuy));
            Popup("DummyPanelIngameLevelSelect", typeof(UIPopupPanelIngameLevelSelect));
            Popup("PanelTitle", typeof(UIPopupPanelTitle));
            Popup("PanelShop", typeof(UIPopupPanelShop), c => Clips(Get<Animation>(c, "animationTab"), "ShopTab1Idle", "ShopTab2Idle", "ShopTab1On", "ShopTab2On"));
            Popup("PanelMail", typeof(UIPopupPanelMailBox));
            Popup("PanelPopupOption", typeof(UIPopupPanelOption));
            Popup("PanelPopupWorldRanking", typeof(UIPopupPanelWorldRanking));

            // Each sport's characters and what its popups need beyond the above.
            ArcheryScene.RegisterPrefabs();
            BasketballScene.RegisterPrefabs();
            ClayShootingScene.RegisterPrefabs();
            SoccerScene.RegisterPrefabs();
            TableTennisScene.RegisterPrefabs();
            TennisScene.RegisterPrefabs();
        }
    }
}
