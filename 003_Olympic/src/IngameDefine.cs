/*
 * Gathers the in-game enums and data holders for skills, characters, teams, items and multiplayer
 * players, plus a static table that maps character ids to voice clip names. TeamData.SetHpPoint is
 * where team HP changes are clamped and copied to the active character, and MessageDamage bundles
 * a source team, a target team, an amount and a skill category. The voice table stays empty until
 * CreateCharVoice fills it, and GetCharVoiceInfo reads from it. MultiPlayerInfo packs its
 * MultiState flags into one byte.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngameDefine
{
	public static bool test_miss_zero_damage = false;
	
	
	
	public enum DirType
	{
		Left,
		Right,
		
		/// <summary>
		/// Left starts at 0, so Count equals the number of directions, 2.
		/// </summary>
		Count
	}
	public enum SkillState
	{
		/// <summary>
		/// Numbering starts at 1, so Count is 4, one past After, rather than the number of states,
		/// which is 3.
		/// </summary>
		Before = 1,
		Playing,
		After,
		
		Count
	}
	public enum SkillType1
	{
		/// <summary>
		/// Starting at 1 makes Count 19, one past Exp_Increase at 18, while there are 18 real
		/// members.
		/// </summary>
		Fever_Start = 1,
		Fever_Speed_Up,
		Fever_Increase,
		Time_Increase,
		Attack_Power_Up,
		Skill_Interfere,
		Big_One_Shot,
		Steal_HP,
		Gold_Bonus,
		Create_ItemBox,
		Recovery,			// 회복
		Resurrection_N_20,	// 부활 -20%
		Fever_Decrease,
		Time_Decrease,
		Resurrection_50_N,	// 50% 부활
		Ring_Horizontal,
		Ring_Vertical,
		Exp_Increase,
		
		Count
	}
	public enum SkillType2
	{
		/// <summary>
		/// None is -1, so Fever is 0 and Count is 9, which matches the number of real categories.
		/// </summary>
		None = -1,
		Fever,
		Time,
		Buff,
		
		Debuff,
		
		Offense,
		Special,
		Recovery,
		Resurrection,
		Interfere,
		
		Count
	}
	
	public enum EquipSkillType
	{
		None = -1,
		WeightUp,
		WeightDw,
		BallSizeUp,
		
		Count
	}

	public enum ItemType
	{
		Shield = 0,
		Ink,
		
		Count,
	}

	public enum ItemBoxType
	{
		/// <summary>
		/// With None at -1 and ScoreX2Sec5 pinned at 0, MultiItem is 17 and Count is 18.
		/// </summary>
		None = -1,
		ScoreX2Sec5 = 0,
		TimeUpSec3,
		AddCoin,
		AddBlueBallon,
		FeverSec3,
		SpeedUpSec7,
		SpeedDwSec7,
		BombSizeUpSec5,
		BombSizeDwSec5,
		BallSizeUpSec7,
		BallSizeDwSec7,
		AddHurdle,
		DelHurdle,
		
		RingSizeUpSec5,
		RingSizeDwSec5,
		BallWeightUpSec5,
		BallWeightDwSec5,
		
		MultiItem,	// for multiplay
		
		Count,
	}

	public enum UserType
	{
		Gamer = 0,
		Enemy,
		
		Count
	}
	
	public class SkillData
	{
		public int id;
		public int effectId;
		public int iTime = -1;
		public SkillState state;
		public SkillType1 type1;
		public SkillType2 type2;

		public float prop;
		public float duration;
		
		public float fever_start;		// 게임 시작 fever 단계 설정
		public float fever_speed_up;	// 게임 속도 빠르게
		public float fever_increase;	// fever 보너스 점수
		public float time_increase;		// 타이머 증가
		public float attack_power_up; 	// 공격력 증가
		
		public float skill_interfere;	// 상대 공격력
		public float big_one_shot;
		public float steal_hp;			// 상대 체력 훔치기
		public float gold_bonus;		// 보물 상자
		
		public float recovery;			// 회복
		public float resurrection;		// 부활 확률
		public float exp_increase;
		
		public bool isUsed;
		public bool isDot;
		public bool isDontRemove = false;
		
		public float fTime;
	}
	public class CharData
	{
		public int id;				// 캐릭터 id
		public int assetId;		// 캐릭터 에셋 id
		public Texture2D image;		// 캐릭터 얼굴 이미지
		public int grade;			// 캐릭터 등급
		public int level;			// 캐릭터 레벨
		public float attack;		// 캐릭터 공격력
		public float hp;
		public float MaxHp;
		public BaseSkillInfo[] skills;				// 캐릭터 스킬 정보
	}
	public class TeamData
	{
		public UserType userType;
		
		public CharData[] chars;
		public CharData curr;
		
		public float attack;
		public float hp;
		public float MaxHp;
		
		public int slot;			// multi slot
		
		/// <summary>
		/// Adds value to hp, floors the sum at 0 and caps it at MaxHp, then copies the result to
		/// curr when curr is set. Returns true when hp ends at 0 or below. With MaxHp 100: hp 30
		/// and value -50 gives -20, floored to 0, so it returns true. Hp 30 and value 90 gives 120,
		/// capped to 100, so it returns false.
		/// </summary>
		public bool SetHpPoint(float value)
		{
			hp = Mathf.Clamp(Mathf.Max(hp + value, 0), 0, MaxHp);
			if( null != curr)
				curr.hp = hp;
		
			return hp <= 0;
		}
	}
	/// <summary>
	/// This is a value type, so each element of CharData.skills is a separate copy, and setting
	/// isUsed on a copied value does not change the array element.
	/// </summary>
	public struct BaseSkillInfo
	{
		public BaseSkillInfo(int _id, int _level)
		{
			isUsed = false;
			id = _id;
			level = _level;
		}

		public bool isUsed;
		public int id;
		public int level;
	}
	
	public enum CharVoiceType 
	{
		Retire = 0,
		Hit,
		Count
	}
	public class CharVoiceInfo
	{
		public string retire;
		public string hit;
		public CharVoiceInfo(string _retire, string _hit = "")
		{
			hit = _hit;
			retire = _retire;
		}
	};
	/// <summary>
	/// Only CreateCharVoice fills this, so lookups made before that call find no entries.
	/// </summary>
	static public Dictionary<int , CharVoiceInfo> dictCharVoice = new Dictionary<int , CharVoiceInfo>();
	/// <summary>
	/// Uses Dictionary.Add, so a second call without clearing dictCharVoice throws
	/// ArgumentException at the first repeated id.
	/// </summary>
	static public void CreateCharVoice()
	{
		dictCharVoice.Add(30001, new CharVoiceInfo("MC_1002_v007", "MC_1003_HIT"));
		dictCharVoice.Add(30002, new CharVoiceInfo("MC_30001_v007"));
		dictCharVoice.Add(30003, new CharVoiceInfo("MC_30001_v003"));
		dictCharVoice.Add(30004, new CharVoiceInfo("MC_30002_v003"));
		dictCharVoice.Add(30005, new CharVoiceInfo("MC_30003_v006"));
		dictCharVoice.Add(30006, new CharVoiceInfo("MC_30004_V003"));
		dictCharVoice.Add(30007, new CharVoiceInfo("MC_30003_V003_b"));
		dictCharVoice.Add(30008, new CharVoiceInfo("MC_30002_v007"));
		dictCharVoice.Add(30009, new CharVoiceInfo("MC_1002_V003"));
		dictCharVoice.Add(30010, new CharVoiceInfo("MC_30003_V007_b"));
		dictCharVoice.Add(30011, new CharVoiceInfo("MC_1003_V003"));
		dictCharVoice.Add(30012, new CharVoiceInfo("MC_30005_DEAD"));
		dictCharVoice.Add(30013, new CharVoiceInfo("MC_1002_V007"));
		dictCharVoice.Add(30014, new CharVoiceInfo("MC_1002_DEAD"));
		dictCharVoice.Add(30015, new CharVoiceInfo("MC_1002_V003"));
		dictCharVoice.Add(30016, new CharVoiceInfo("MC_1003_V007"));
		dictCharVoice.Add(30017, new CharVoiceInfo("MC_30001_v007"));
		dictCharVoice.Add(30018, new CharVoiceInfo("MC_30004_V007"));
		dictCharVoice.Add(30019, new CharVoiceInfo("MC_1003_DEAD"));
		dictCharVoice.Add(30020, new CharVoiceInfo("MC_1003_V007"));
		dictCharVoice.Add(30021, new CharVoiceInfo("MC_30004_V003"));
		dictCharVoice.Add(30022, new CharVoiceInfo("MC_1002_DEAD"));
		dictCharVoice.Add(30023, new CharVoiceInfo("MC_1002_V003"));
		dictCharVoice.Add(30024, new CharVoiceInfo("MC_1002_V007"));
		dictCharVoice.Add(30025, new CharVoiceInfo("MC_30003_V007b"));
	}
	/// <summary>
	/// Any type other than Retire returns the hit name, and an id that is not in the table returns
	/// string.Empty. Entries built with one constructor argument keep the constructor's default hit
	/// value.
	/// </summary>
	static public string GetCharVoiceInfo(int id, CharVoiceType type)
	{
		if( dictCharVoice.ContainsKey( id ) )
			return (CharVoiceType.Retire == type) ? dictCharVoice[id].retire : dictCharVoice[id].hit;
		return string.Empty;
	}
	
	public class MessageDamage
	{
		/// <summary>
		/// When _type is omitted, it defaults to SkillType2.None.
		/// </summary>
		public MessageDamage(TeamData _from, TeamData _to, float _dmg, SkillType2 _type = SkillType2.None )
		{
			to = _to;
			type = _type;
			from = _from;
			damage = _dmg;
		}
		
		public SkillType2 type;
		public TeamData from;
		public TeamData to;
		public float damage;
	}
	
	
	//////////////////////////////////////////////////////////////////////////
	// multiplay
	public enum MultiState
	{
		/// <summary>
		/// Each value is a separate bit, so several states can be combined in
		/// MultiPlayerInfo.state, and all of them fit in the low four bits of a byte.
		/// </summary>
		None =			0,
		Fever = 		1 << 0,
		ItemBox = 		1 << 1,
		UseItem = 		1 << 2,
		Good = 			1 << 3,
	}
	public class MultiPlayerInfo
	{
		public Texture2D image;
		public string nickname;
		public byte slot;
		/// <summary>
		/// Holds a bit set of MultiState values, cast to byte on each read and write.
		/// </summary>
		public byte state;
		public byte rank;
		public bool isMe;
		public float score;
		
		public void SetState(MultiState _state)
		{
			if( false == IsState(_state) )
				state |= (byte)_state;
		}
		/// <summary>
		/// Returns true if any bit of _state is set, so a combined value matches when just one of
		/// its flags is present.
		/// </summary>
		public bool IsState(MultiState _state)
		{
			return 0 != (state & (byte)_state);
		}
		/// <summary>
		/// Clears only the given bits. For example, with state 0b1001 (Fever and Good), clearing
		/// Fever ANDs with 0xFE and leaves 0b1000.
		/// </summary>
		public void ClearState(MultiState _state)
		{
			state &= (byte)~(byte)_state;
		}
		public void ClearAllState()
		{
			state = 0;
		}
		
		public void SetScore(int _score)
		{
			score = _score;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	
	
	
	public static string[] spriteRankName = new string[]
	{
		"1stTxt", "2ndTxt", "3rdTxt"
	};
	
	/// <summary>
	/// Both arrays hold three names, so indices 0 to 2 are valid, and index i here lines up with
	/// index i in spriteRankName.
	/// </summary>
	public static string[] spriteMedalName = new string[]
	{
		"IngameRank1", "IngameRank2", "IngameRank3"
	};
}
