/*
 * Collects game-wide tag strings, tuning numbers, enums and lookups for a Unity sports game into
 * one static partial class, alongside a per-level skill effect table and a table of sprite names.
 * Sport identity is converted through eSport: GetSport decodes a numeric id, GetCurrentScene reads
 * the active scene name, and OlympicGameToGame and GameToOlympicGame translate between the local
 * OlympicGame numbering and eSport. GetMainStoragePath picks a folder from GetPlatform's answer.
 * The sprite getters index fixed string arrays by grade, league, medal or sport value and fall
 * back to an empty string when the index is out of range. IsDevelop, ConnectServer and
 * resend_time_out are the only writable shared state, held as mutable statics.
 */
using System.Collections.Generic;
using Olympic.Common;

#region ICommon
public partial class CommonDefine
{
    /// <summary>
    /// Static and writable, so any code can change it at run time; it starts false.
    /// </summary>
    public static bool IsDevelop = false;

    /// <summary>
    /// Starts as an empty string and is writable from anywhere, so readers should expect empty
    /// until something assigns it.
    /// </summary>
    public static string ConnectServer = string.Empty;

    /// <summary>
    /// Tag strings compare by exact text, so case matters: tag_player is the capitalised "Player",
    /// unlike the lowercase values around it.
    /// </summary>
    public const string tag_backboard = "backboard";
    public const string tag_ring = "ring";
    public const string tag_bottom = "bottom";
    public const string tag_ball = "ball";
    public const string tag_item = "item";
    public const string tag_item_coin = "item_coin";
    public const string tag_player = "Player";
    public const string tag_goalline1 = "goalline1";
    public const string tag_goalline2 = "goalline2";
    public const string tag_goallineonlyscore1 = "goallineonlyscore1";
    public const string tag_goallineonlyscore2 = "goallineonlyscore2";
    public const string tag_balldeadline = "balldeadline";
    public const string tag_pin = "pin";

    public const string tag_jump = "jump";
    public const string tag_gutter = "gutter";
    public const string tag_speedup = "speedup";
    public const string tag_hurdle = "hurdle";
    public const string tag_slowtimezone = "slowtimezone";

    public const string tag_soccer_target1 = "soccer_target1";
    public const string tag_soccer_target2 = "soccer_target2";
    public const string tag_soccer_target3 = "soccer_target3";
    public const string tag_soccer_targetnormal = "soccer_targetnormal";
    public const string tag_soccer_goalkeeper = "goalkeeper";

    public const int triumph_complete_count = 3;

    public const int max_fever = 4;

    /// <summary>
    /// The percent values are 0–1 fractions: 0.11 means 11%, the multi variant 1.0 means 100%, and
    /// item_max_percent 0.5 is on the same scale.
    /// </summary>
    public const float item_delay_time = 5.0f;
    public const float item_delay_time_multi = 5.0f;
    public const float item_default_percent = 0.11f;
    public const float item_default_percent_multi = 1.0f;

    public const float item_max_percent = 0.5f;
    public const float item_box_livetime = 5.0f;

    public const float item_coin_time = 10f;
    public const int item_coin_count = 9;

    public const int tutorial_play_count = 2;
    public const int friend_supporter_count = 15;
    public const int writereview_level = 0;
    public const int maxSocialPet_level = 5;
    public const int friend_invite_max_reward = 40;

    public const int inclusionGameCount = 6;

    /// <summary>
    /// Seconds in one hour: 60 × 60 = 3600.
    /// </summary>
    public const int oneHour = 3600;

    /// <summary>
    /// Not const, so code can reassign it; it starts at 10, the same value as resend_auto_time_out,
    /// while the manual variant is 30.
    /// </summary>
    public static int resend_time_out = 10;
    public const int resend_auto_time_out = 10;
    public const int resend_manual_time_out = 30;

    public const float refreshed_delay_time = 5f;

    public const int medalNotAcquiredCountToPopup = 3;
    public const int StagePlayCountToReview = 3;

    public const int TOP_SCORE = 2000;

    public const string bundleId = "com.example.Rio2016";
    public const string url_game_eula = "http://sportsgames.example/eula/sports_game_eula_band.html";
    public const string url_personal_eula = "http://sportsgames.example/eula/sports_personal_eula_band.html";
    /// <summary>
    /// The string ends in "access_token=", so the token value is meant to be appended directly
    /// after it.
    /// </summary>
    public const string bribevelWebEventURL = "http://events.sportsgames.example/:rio_Event/index?access_token=";



    #region ItemBoxItemType
    /// <summary>
    /// type_count equals MultiItem, which is 4, the last value rather than one past it, so a loop
    /// of i &lt; type_count visits 0 to 3 and leaves MultiItem out; None sits at -1 outside that
    /// range.
    /// </summary>
    public enum ItemBoxItemType
    {
        None = -1,

        AddGameMoney = 0,
        AddScoreBonus = 1,
        TimeUpSec = 2,
        AddFeverPoint = 3,
        MultiItem = 4,

        type_count = MultiItem,
    }

    /// <summary>
    /// Both score-bonus getters return item_delay_time, so changing that constant changes both
    /// values, currently 5.0.
    /// </summary>
    public static float item_scorebonus { get { return item_delay_time; } }
    public static float item_scorebonus_time { get { return item_delay_time; } }
    /// <summary>
    /// These are getters rather than consts, so they can't be used in constant expressions such as
    /// attribute arguments or switch labels.
    /// </summary>
    public static float item_feverpointbonus { get { return 100f; } }
    public static float item_timeupbonus { get { return 5f; } }

    public static float char_skill_timeupbonusSec3 { get { return 3f; } }
    public static float char_skill_timeupbonusSec5 { get { return 5f; } }

    public static float char_skill_fevergauge { get { return 0.7f; } }

    public static float passive_buff_timeupbonusSec { get { return 5f; } }

    public static float one_coin_gamemoney { get { return 20f; } }
    public static float one_level_exp { get { return 150f; } }
    public static float one_game_exp { get { return 100f; } }

    public static float score_gamemoney { get { return 2000f; } }
    public static float score_default_gamemoney { get { return 300f; } }

    public static float miss_damage { get { return 2000f; } }

    public static float finalfever_timebonus { get { return 5f; } }
    public static float finalchance_timebonus { get { return 5f; } }
    /// <summary>
    /// The cash variant of the final-chance bonus is 10, double the 5 of finalchance_timebonus.
    /// </summary>
    public static float finalchance_timebonus_cash { get { return 10.0f; } }

    /// <summary>
    /// Returns the underlying int unchanged, so None yields -1; a caller using the result as an
    /// array index must handle -1 first.
    /// </summary>
    public static int ItemBoxItemTypeToIndex(ItemBoxItemType itemType)
    {
        return (int)itemType;
    }
    #endregion


    #region ETC
    /// <summary>
    /// Returns the same fixed label on every call, whatever IsDevelop or ConnectServer hold.
    /// </summary>
    public static string GetServer()
    {
        return "LIVE_SERVER";
    }

    /// <summary>
    /// Returns None inside the Unity editor and Android in any built player; GetMainStoragePath
    /// branches on this result.
    /// </summary>
    public static eStore GetPlatform()
    {
        if (UnityEngine.Application.isEditor)
            return eStore.None;

        return eStore.Android;
    }

    /// <summary>
    /// Unlike GetPlatform, this returns Android even inside the editor.
    /// </summary>
    public static eStore GetStore()
    {
        return eStore.Android;
    }

    /// <summary>
    /// Same folder that GetMainStoragePath yields when GetPlatform reports Android.
    /// </summary>
    public static string GetStorageImage()
    {
        return UnityEngine.Application.persistentDataPath;
    }
    #endregion
}
#endregion


#region ICommonTool
public partial class CommonDefine
{
    /// <summary>
    /// Chooses a folder from GetPlatform: in the editor it uses a Resources/Temp folder under
    /// dataPath (the project's Assets folder), on Android persistentDataPath, and for IOS the cache
    /// path; any other value gives an empty string, which callers must check before building file
    /// paths.
    /// </summary>
    public static string GetMainStoragePath()
    {
        switch (GetPlatform())
        {
            case eStore.None:
                return UnityEngine.Application.dataPath + "/Resources/Temp";
            case eStore.Android:
                return UnityEngine.Application.persistentDataPath;
            case eStore.IOS:
                return UnityEngine.Application.temporaryCachePath;   // iOS : Library/Caches
            default:
                return string.Empty;
        }
    }
}
#endregion


#region ICommonData
public partial class CommonDefine
{
    #region OlympicGame
    /// <summary>
    /// This numbering differs from eSport (Soccer is 3 here, and Swimming has no eSport
    /// counterpart), so convert with OlympicGameToGame instead of casting between the two enums.
    /// </summary>
    public enum OlympicGame
    {
        None = -1,
        All = 0,

        Shooting = 1,
        Swimming = 2,
        Soccer = 3,
        TableTennis = 4,
        Basketball = 5,
        Tennis = 6,
        Archery = 7,
    }

    /// <summary>
    /// Matches the active scene's name exactly, case included; "ClayShooting" maps to Skeet and
    /// "Soccer" to Football, and any other scene name gives None.
    /// </summary>
    public static eSport GetCurrentScene()
    {
        var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        switch (scene.name)
        {
            case "ClayShooting":    return eSport.Skeet;
            case "Soccer":          return eSport.Football;
            case "Tennis":          return eSport.Tennis;
            case "Archery":         return eSport.Archery;
            case "TableTennis":     return eSport.TableTennis;
            case "Basketball":      return eSport.Basketball;
        }

        return eSport.None;
    }

    /// <summary>
    /// The id carries the sport in its thousands and the stage in its last three digits. For
    /// example, 3012 gives stage 12, id becomes 3000, and 3000 / 1000 = 3 gives Tennis. Ids of 7000
    /// or more, under 1000, or negative give None.
    /// </summary>
    public static eSport GetSport(int id)
    {
        int stage = id % 1000;
        id -= stage;

        switch (id / 1000)
        {
            case 1: return eSport.Skeet;
            case 2: return eSport.Football;
            case 3: return eSport.Tennis;
            case 4: return eSport.Archery;
            case 5: return eSport.TableTennis;
            case 6: return eSport.Basketball;
        }

        return eSport.None;
    }

    /// <summary>
    /// Swimming maps to None explicitly, and None and All also fall through to None, so a None
    /// result doesn't tell which input produced it.
    /// </summary>
    public static eSport OlympicGameToGame(OlympicGame game)
    {
        switch (game)
        {
            case OlympicGame.Shooting:      return eSport.Skeet;
            case OlympicGame.Swimming:      return eSport.None;
            case OlympicGame.Soccer:        return eSport.Football;
            case OlympicGame.TableTennis:   return eSport.TableTennis;
            case OlympicGame.Basketball:    return eSport.Basketball;
            case OlympicGame.Tennis:        return eSport.Tennis;
            case OlympicGame.Archery:       return eSport.Archery;
        }

        return eSport.None;
    }

    /// <summary>
    /// The inverse of OlympicGameToGame for the six mapped sports; any other eSport gives None, so
    /// Swimming can't survive a round trip.
    /// </summary>
    public static OlympicGame GameToOlympicGame(eSport game)
    {
        switch (game)
        {
            case eSport.Skeet:      return OlympicGame.Shooting;
            case eSport.Football:   return OlympicGame.Soccer;
            case eSport.TableTennis: return OlympicGame.TableTennis;
            case eSport.Basketball: return OlympicGame.Basketball;
            case eSport.Tennis:     return OlympicGame.Tennis;
            case eSport.Archery:    return OlympicGame.Archery;
        }
        return OlympicGame.None;
    }
    #endregion

    // NOTE : eContinental 에 Count값이 포함되어서 정렬된이유를 모르기 때문에 임시로 이렇게 사용
    public enum Continental
    {
        /// <summary>
        /// Count is a sentinel equal to 6, the number of entries before it, and StringToContinental
        /// uses it as the loop bound.
        /// </summary>
        None = 0,
        Europe,
        America,
        Asia,
        Oceania,
        Africa,
        Count        
    }

    /// <summary>
    /// Compares the text against each enum name, exact and case-sensitive. For example, "Asia"
    /// matches at index 3 and returns Asia. Because the loop starts at 0 and stops before Count,
    /// "None", "Count", "asia" and unknown text all return None.
    /// </summary>
    public static Continental StringToContinental(string continental)
    {
        for (int iCount = 0; iCount < (int)Continental.Count; ++iCount)
        {
            Continental currentContinental = (Continental)iCount;

            if (currentContinental.ToString().Equals(continental))
            {               
                return currentContinental;
            }
        }

        return Continental.None;
    }

    /// <summary>
    /// SemiFinal starts at 0 and Count ends at 5, so Count is the number of real entries and None
    /// (-1) lies outside the range.
    /// </summary>
    public enum TournamentType
    {
        None = -1,
        SemiFinal,
        Final,
        ConsolationFinal,
        Win1st,
        Win3rd,
        Count,
    }

    #region LanguageType
    /// <summary>
    /// English is 0 and Hindi is 14, so Count equals 15, the number of languages; appending before
    /// Count keeps that true.
    /// </summary>
    public enum LanguageType
    {
        None = -1,

        English,
        French,
        German,
        Italian,
        Spanish,
        Korean,
        Chinese_Simplified,
        Chinese_Traditional,
        Japanese,
        Russian,
        Arabic,

        Portuguese,
        Indonesian,
        Thai,
        Hindi,

        Count,
    }
    #endregion

    #region Achievement Type
    /// <summary>
    /// FacebookLogin is 0 and Count is 31. Each sport group keeps the same sport order, so the step
    /// between matching entries is 7 where a reward-center entry closes the group (SkeetNovice 10,
    /// SkeetEnthusiast_x30 17, SkeetEnthusiast_x100 24) and 6 in the top-score group, which has
    /// none.
    /// </summary>
    public enum AchievementType
    {
        None = -1,

        FacebookLogin,                      // 페이스 북 연동 하기
        WorldRank,                          // 세계 1위
        NationRank,                         // 국가 1위
        FriendRank,                         // 친구 1위

        SkeetTopScore,                      // 사격 만점
        FootballTopScore,                   // 축구 만점  
        ArcheryTopScore,                    // 양궁 만점
        TennisTopScore,                     // 테니스 만점
        BasketballTopScore,                 // 농구 만점
        TableTennisTopScore,                // 탁구 만점

        SkeetNovice,                        // 사격 초심자
        FootballNovice,                     // 축구 초심자
        ArcheryNovice,                      // 양궁 초심자
        TennisNovice,                       // 테니스 초심자
        BasketballNovice,                   // 농구 초심자
        TableTennisNovice,                  // 탁구 초심자
        RewardCenterViewer,                 // 리워드 센터 관람자

        SkeetEnthusiast_x30,                // 사격 30회 플레이
        FootballEnthusiast_x30,             // 축구 30회 플레이
        ArcheryEnthusiast_x30,              // 양궁 30회 플레이
        TennisEnthusiast_x30,               // 테니스 30회 플레이
        BasketballEnthusiast_x30,           // 농구 30회 플레이
        TableTennisEnthusiast_x30,          // 탁구 30회 플레이
        RewardCenterEnthusiast_x30,         // 리워드 센터 30회 방문

        SkeetEnthusiast_x100,               // 사격 100회 플레이
        FootballEnthusiast_x100,            // 축구 100회 플레이
        ArcheryEnthusiast_x100,             // 양궁 100회 플레이
        TennisEnthusiast_x100,              // 테니스 100회 플레이
        BasketballEnthusiast_x100,          // 농구 100회 플레이
        TableTennisEnthusiast_x100,         // 탁구 100회 플레이
        RewardCenterEnthusiast_x100,        // 리워드 센터 100회 방문

        Count,
    }
    #endregion
}
#endregion

#region Equip_SkillType (아이템 스킬 효과)
/// <summary>
/// Describes one equipment skill: its id, effect type, the sport it is limited to, and an effect
/// value per skill level.
/// </summary>
public class EquipmentSkillInfo
{
    private int m_skillId;
    private SkillType m_skill;
    private eSport m_gameType;

    // [KEY]레벨 [VALUE]실제 스킬 효과
    private Dictionary<int, float> m_dictEffectValue =
        new Dictionary<int, float>();

    /// <summary>
    /// The level table starts empty; AddEffectValue must fill it before GetEffectValue returns
    /// anything other than 0.
    /// </summary>
    public EquipmentSkillInfo(int skillId, SkillType skill,
                              eSport gameType)
    {
        m_skillId = skillId;
        m_skill = skill;
        m_gameType = gameType;
    }

    /// <summary>
    /// Only the first value given for a level is kept; a later call with the same level is ignored
    /// without error, so correcting a value needs a new instance.
    /// </summary>
    public void AddEffectValue(int level, float effectValue01)
    {
        if (false == m_dictEffectValue.ContainsKey(level))
            m_dictEffectValue.Add(level, effectValue01);
    }

    /// <summary>
    /// Looks up the exact level with no interpolation; a level that was never added returns 0f,
    /// which a caller can't tell apart from a stored zero.
    /// </summary>
    public float GetEffectValue(int level)
    {
        if (true == m_dictEffectValue.ContainsKey(level))
            return m_dictEffectValue[level];

        return 0f;
    }

    /// <summary>
    /// A game type whose underlying value is 0 makes the skill apply to every sport; otherwise only
    /// the exact sport matches.
    /// </summary>
    public bool IsEnableSkill(eSport game)
    {
        if ((int)m_gameType == 0)
            return true;

        return (m_gameType == game);
    }

    public int SkillId { get { return m_skillId; } }
    public SkillType Skill { get { return m_skill; } }
    public eSport GameType { get { return m_gameType; } }

    /// <summary>
    /// Named values start at 1 and None is -1, so default(SkillType), which is 0, matches no named
    /// value.
    /// </summary>
    public enum SkillType
    {
        None = -1,
        TargetSizeUp = 1,
        ParkDoubleDamage = 2,
        CoinBonus = 3,
        ExpUp = 4,
        BallSizeUp = 5,
        OddNumberScoreUp = 6,
        MissPrevent = 7,
        PerfectRangeUp = 8,
        PerfectZoneSocreUp = 9,
    }
}
#endregion


#region 장비 상점에서 사용하는 전열 기획데이터 종류
public class EquipmentStoreInfo
{
}
#endregion


#region ICommonSprite
/// <summary>
/// Sprite names are kept in fixed arrays whose order is the index scheme. The getters below return
/// the entry for an in-range index, and an empty string either for an out-of-range index or where
/// the slot itself is empty.
/// </summary>
public class CommonSpriteName
{
    #region 구매하고보기
    public const string shopitem_gold = "Shop_ItemGold";
    public const string shopitem_cash = "Shop_ItemDiamond";
    public const string shopitem_stamina = "Shop_ItemStamina";
    #endregion

    #region Grade
    /// <summary>
    /// Ascending order, from index 0 (empty) up to index 5 (SS). The character tables below run the
    /// other way, so GetGrade(1) gives "GradeC" while GetCharacterGrade(1) gives "GradeS".
    /// </summary>
    private static readonly string[] s_Grades =
    {
        "GradeEmpty",
        "GradeC",
        "GradeB",
        "GradeA",
        "GradeS",
		"GradeSS"
    };

    private static readonly string[] s_characterGrades =
    {
		"GradeSS",
        "GradeS",
        "GradeA",
        "GradeB",
        "GradeC"
    };
    #endregion

    #region CharacterCardGrade
    /// <summary>
    /// Like the other character card tables, index 0 is SS and index 4 is C, with five entries and
    /// no empty slot.
    /// </summary>
    private static readonly string[] s_characterLevel =
    {
		"CardLevelSS",
        "CardLevelStarS",
        "CardLevelStarA",
        "CardLevelStarB",
        "CardLevelStarC"
    };

    private static readonly string[] s_characterCardName = 
    {
		"CardNameSS",
        "CardNameS",
        "CardNameA",
        "CardNameB",
        "CardNameC"
    };

    private static readonly string[] s_characterCardFrame =
    {
		"CardFrameSS",
        "CardFrameS",
        "CardFrameA",
        "CardFrameB",
        "CardFrameC"
    };

    /// <summary>
    /// The last two entries share one sprite name, so indices 3 and 4 draw the same background.
    /// </summary>
    private static readonly string[] s_characterCardBG =
    {
		"CardBG_SS",
        "CardBG_S",
        "CardBG_A",
		"CardBG_X",
		"CardBG_X"
    };

    private static readonly string[] s_characterFrame =
    {
		"CardFg_SS",
        "CardFg_S",
        "CardFg",
        "CardFg_B",
        "CardFg_C"
    };

    private static readonly string[] s_characterFrameBg =
    {
		"CardBg_SS",
        "CardBg_S",
        "CardBg_A",
        "CardBg_B",
        "CardBg_C"
    };
    #endregion

    #region 장비 등급
    /// <summary>
    /// Same descending order as the character tables: 0 is SS and 4 is C.
    /// </summary>
    private static readonly string[] s_equipGrade =
    {
		"IconGradeSS",
        "IconGradeS",
        "IconGradeA",
        "IconGradeB",
        "IconGradeC"
    };
    #endregion

    #region League
    // Olympic.Common.eLeague와 순서 맞아야됨.
    private static readonly string[] s_challengeLeagueName =
    {
        string.Empty,
        "ChallengeLevelBeginner",
        "ChallengeLevelBronze",
        "ChallengeLevelSilver",
        "ChallengeLevelGold",
        "ChallengeLevelPlatinum",
        "ChallengeLevelDia",
    };

    /// <summary>
    /// Parallels s_challengeLeagueName slot for slot: index 0 empty, then the same six leagues in
    /// the same order.
    /// </summary>
    private static readonly string[] s_LeagueName =
    {
        string.Empty,
        "Beginner",
        "Bronze",
        "Silver",
        "Gold",
        "Platinum",
        "Diamond",
    };
    #endregion

    #region Sport Mark & Enum Name
    /// <summary>
    /// Indexed by the eSport value; the sprite numbers don't follow the index, and
    /// s_spriteSportName holds the same names in the same slots.
    /// </summary>
    private static readonly string[] s_spriteSportMark =
    {
        string.Empty,
        "Emb01",
        "Emb03",
        "Emb02",
        "Emb06",
        "Emb04",
        "Emb05"
    };

    private static readonly string[] s_spriteSportName =
    {
        string.Empty,
        "Emb01",
        "Emb03",
        "Emb02",
        "Emb06",
        "Emb04",
        "Emb05"
    };
    #endregion

    #region Mission
    /// <summary>
    /// Indexed by eSport value like the sport marks; GetIntroHead rejects 0, so the empty first
    /// slot is never returned through it.
    /// </summary>
    private static readonly string[] s_spriteSportHead =
    {
        string.Empty,
        "HUD_IntroHeadIcon01",
        "HUD_IntroHeadIcon03",
        "HUD_IntroHeadIcon06",
        "HUD_IntroHeadIcon07",
        "HUD_IntroHeadIcon04",
        "HUD_IntroHeadIcon05"
    };
    /// <summary>
    /// Eighteen slots indexed by eSport value, of which only indices 2, 3 and 11 hold names; any
    /// other value up to 17 passes GetFeverIcon's range check and still returns an empty string.
    /// </summary>
    private static readonly string[] s_spriteSportFeverIcon = new string[]
    { string.Empty, string.Empty, "HUD_FeverIcon03", "HUD_FeverIcon01", 
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
        string.Empty, string.Empty, "HUD_FeverIcon04", string.Empty, 
        string.Empty, string.Empty, string.Empty, string.Empty, 
        string.Empty };

    /// <summary>
    /// Same slot layout as s_spriteSportFeverIcon: only indices 2, 3 and 11 are filled.
    /// </summary>
    private static readonly string[] s_spriteSportEyecatchIcon = new string[]
    { string.Empty, string.Empty, "Eyecatch_03", "Eyecatch_01", 
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
        string.Empty, string.Empty, "Eyecatch_04", string.Empty, 
        string.Empty, string.Empty, string.Empty, string.Empty, 
        string.Empty };


    // 에셋에서 MedalZ는 None을 지칭하는 것이므로 빈칸 처리
    private static readonly string[] s_missionMedalIcon =
    {
        string.Empty,
        "MedalBronzN",
        "MedalSilverN",
        "MedalGoldN",
    };

    /// <summary>
    /// Index 0 is empty and 1 to 3 name medal sprites, so GetRankMedalIcon(0) gives an empty
    /// string.
    /// </summary>
    private static readonly string[] s_rankMedalIcon =
    {
        string.Empty,
        "Medal01",
        "Medal02",
        "Medal03",
    };

    private static readonly string[] s_outroMedalIcon =
    {
        string.Empty,
        "HUD_RewardMedal01",
        "HUD_RewardMedal02",
        "HUD_RewardMedal03",
    };
    #endregion

    #region SportRank
    /// <summary>
    /// Same shape as the other medal tables: index 0 empty, medals at 1 to 3.
    /// </summary>
    private static readonly string[] s_sportRankMedalIcon =
    {
        string.Empty,
        "Medal1",
        "Medal2",
        "Medal3",
    };

    /// <summary>
    /// Index 0 is empty and rounds 1 to 3 map straight to their own index.
    /// </summary>
    private static readonly string[] s_Round = 
    {
        string.Empty,
        "Round1txt",
        "Round2txt",
        "Round3txt",
    };
    #endregion
    #region Navi

    /// <summary>
    /// Unlike most tables here there is no empty slot 0: index 0 is game money and 1 is cash.
    /// </summary>
    private static readonly string[] s_CostIcon =
    {
        "Navi_IconGamemoney",
        "Navi_IconCash",
    };
    /// <summary>
    /// Both bounds are checked, so -1 and 2 each return an empty string.
    /// </summary>
    static public string GetCostIcon(int _costType)
    {
        if (0 <= _costType && _costType < s_CostIcon.Length)
        {
            return s_CostIcon[_costType];
        }

        return string.Empty;
    }
    #endregion

    #region Achievement

    /// <summary>
    /// Index 0 is empty and 1 to 4 are medal tiers, so GetAchievementMedalIcon(4) is the last
    /// non-empty result.
    /// </summary>
    private static readonly string[] s_achievementMedalIcon =
    {
		string.Empty,
		"RewardAchieve_BronzeMedal", 
        "RewardAchieve_SilverMedal",
        "RewardAchieve_GoldMedal",
		"RewardAchieve_PlatinumMedal"
    };

    static public string GetAchievementMedalIcon(int _medal)
    {
        if (0 <= _medal && _medal < s_achievementMedalIcon.Length)
        {
            return s_achievementMedalIcon[_medal];
        }

        return string.Empty;
    }
    #endregion

    #region Reward
    /// <summary>
    /// Indices 0, 4 and 5 are empty, so GetIconReward returns an empty string for those as well as
    /// for anything outside 0 to 7.
    /// </summary>
    static private readonly string[] s_iconReward =
    {
        string.Empty,
        "IconItem03",
        "IconItem04",
        "IconItem05",
        string.Empty,
        string.Empty,
        "IconItem02",
        "IconItem01"
    };
    #endregion

    #region Verdict
    /// <summary>
    /// Index 0 is empty, then Miss 1 up to Perfect 5; for example, GetVerdict(5) gives "Perfect"
    /// and GetVerdict(6) an empty string.
    /// </summary>
    static private readonly string[] s_verdict =
    {
        string.Empty,
        "Miss",
        "Bad",
        "Good",
        "Great",
        "Perfect",
    };
    #endregion

    #region MailState
    /// <summary>
    /// Index 0 is closed and 1 is open, so a 0/1 read state maps directly.
    /// </summary>
    static private readonly string[] s_mailState =
    {
        "IconMailClose",
        "IconMailOpen",
    };

    static public string GetMailState(int _state)
    {
        if (0 <= _state && _state < s_mailState.Length)
        {
            return s_mailState[_state];
        }

        return string.Empty;
    }
    #endregion

    #region Equip
    /// <summary>
    /// Grades pair up on frames: 1–2 use bronze, 3–4 silver and 5–6 gold, and grade 0 gives an
    /// empty string.
    /// </summary>
    static private readonly string[] s_cardFrame =
    {
        string.Empty, 
        "CardFrameBronze",
        "CardFrameBronze",
        "CardFrameSilver",
        "CardFrameSilver",
        "CardFrameGold",
        "CardFrameGold",
    };

    static public string GetCardFrame(int _grade)
    {
        if (0 <= _grade && _grade < s_cardFrame.Length)
        {
            return s_cardFrame[_grade];
        }

        return string.Empty;
    }

    /// <summary>
    /// One background per grade from 1 to 6; grade 0 and anything out of range give an empty
    /// string.
    /// </summary>
    static private readonly string[] s_cardNameBg =
    {
        string.Empty, 
        "CardNameBG01",
        "CardNameBG02",
        "CardNameBG03",
        "CardNameBG04",
        "CardNameBG05",
        "CardNameBG06",
    };

    static public string GetCardNameBg(int _grade)
    {
        if (0 <= _grade && _grade < s_cardNameBg.Length)
        {
            return s_cardNameBg[_grade];
        }

        return string.Empty;
    }
    #endregion

    #region Consumable Item
    /// <summary>
    /// Index 0 is empty and items 1 and 2 have icons.
    /// </summary>
    static private readonly string[] s_consumableItem =
    {
        string.Empty, 
        "IconItem02", 
        "IconItem01",
    };
    #endregion

    #region Get Sprite Name
    /// <summary>
    /// Only the upper bound is tested here and in the other grade and league getters, so callers
    /// must pass a non-negative value; the medal, round and icon getters check both bounds.
    /// </summary>
    static public string GetGrade(int grade)
    {
        if (grade < s_Grades.Length)
        {
            return s_Grades[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterGrade(int grade)
    {
        if (grade < s_characterGrades.Length)
        {
            return s_characterGrades[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterLevel(int grade)
    {
        if (grade < s_characterLevel.Length)
        {
            return s_characterLevel[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterCardName(int grade)
    {
        if (grade < s_characterCardName.Length)
        {
            return s_characterCardName[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterCardFrame(int grade)
    {
        if (grade < s_characterCardFrame.Length)
        {
            return s_characterCardFrame[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterCardBG(int grade)
    {
        if (grade < s_characterCardBG.Length)
        {
            return s_characterCardBG[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterGradeFrame(int grade)
    {
        if (grade < s_characterFrame.Length)
        {
            return s_characterFrame[grade];
        }

        return string.Empty;
    }

    static public string GetCharacterGradeFrameBg(int grade)
    {
        if (grade < s_characterFrameBg.Length)
        {
            return s_characterFrameBg[grade];
        }

        return string.Empty;
    }

    static public string GetEquipGrade(int grade)
    {
        if (grade < s_equipGrade.Length)
        {
            return s_equipGrade[grade];
        }

        return string.Empty;
    }

    static public string GetChallengeLeagueName(int _league)
    {
        if (_league < s_challengeLeagueName.Length)
        {
            return s_challengeLeagueName[_league];
        }

        return string.Empty;
    }

    static public string GetLeagueName(int _league)
    {
        if (_league < s_LeagueName.Length)
        {
            return s_LeagueName[_league];
        }

        return string.Empty;
    }

    /// <summary>
    /// Value 0 is rejected before indexing, so slot 0 of the table is never returned; values at or
    /// past the table length also give an empty string.
    /// </summary>
    static public string GetSportMark(eSport game)
    {
        if (0 != (int)game && (int)game < s_spriteSportMark.Length)
        {
            return s_spriteSportMark[(int)game];
        }

        return string.Empty;
    }

    static public string GetSportName(eSport game)
    {
        if (0 != (int)game && (int)game < s_spriteSportName.Length)
        {
            return s_spriteSportName[(int)game];
        }

        return string.Empty;
    }


    static public string GetIntroHead(eSport game)
    {
        if (0 != (int)game && (int)game < s_spriteSportHead.Length)
        {
            return s_spriteSportHead[(int)game];
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns a name only for eSport values 2, 3 and 11; every other accepted value reaches an
    /// empty slot.
    /// </summary>
    static public string GetFeverIcon(eSport game)
    {
        if (0 != (int)game && (int)game < s_spriteSportFeverIcon.Length)
        {
            return s_spriteSportFeverIcon[(int)game];
        }

        return string.Empty;
    }

    static public string GetEyecatchIcon(eSport game)
    {
        if (0 != (int)game && (int)game < s_spriteSportEyecatchIcon.Length)
        {
            return s_spriteSportEyecatchIcon[(int)game];
        }

        return string.Empty;
    }

    static public string GetMissionMedalIcon(int _medal)
    {
        if (0 <= _medal && _medal < s_missionMedalIcon.Length)
        {
            return s_missionMedalIcon[_medal];
        }

        return string.Empty;
    }

    static public string GetRankMedalIcon(int _medal)
    {
        if (0 <= _medal && _medal < s_rankMedalIcon.Length)
        {
            return s_rankMedalIcon[_medal];
        }

        return string.Empty;
    }

    static public string GetOutroMedalIcon(int _medal)
    {
        if (0 <= _medal && _medal < s_outroMedalIcon.Length)
        {
            return s_outroMedalIcon[_medal];
        }

        return string.Empty;
    }

    static public string GetSportRankMedalIcon(int _medal)
    {
        if (0 <= _medal && _medal < s_sportRankMedalIcon.Length)
        {
            return s_sportRankMedalIcon[_medal];
        }

        return string.Empty;
    }

    static public string GetRound(int _round)
    {
        if (0 <= _round && _round < s_Round.Length)
        {
            return s_Round[_round];
        }

        return string.Empty;
    }

    /// <summary>
    /// An in-range but empty slot (0, 4 or 5) returns the same empty string as an out-of-range
    /// type.
    /// </summary>
    static public string GetIconReward(int _rewardType)
    {
        if (0 <= _rewardType && _rewardType < s_iconReward.Length)
        {
            return s_iconReward[_rewardType];
        }

        return string.Empty;
    }

    static public string GetVerdict(int _verdict)
    {
        if (0 <= _verdict && _verdict < s_verdict.Length)
        {
            return s_verdict[_verdict];
        }

        return string.Empty;
    }

    /// <summary>
    /// Valid items are 1 and 2; 0 reaches the empty slot, and any other value is out of range.
    /// </summary>
    static public string GetConsumableItem(int _item)
    {
        if (0 <= _item && _item < s_consumableItem.Length)
        {
            return s_consumableItem[_item];
        }

        return string.Empty;
    }

    #endregion
}
#endregion
