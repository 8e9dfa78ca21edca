/*
 * Holds one character skill: its ID, effect kind, owning sport and a per-level table of effect
 * values. Callers fill the table with AddEffectValue, then read it with GetEffectValue and check
 * IsEnableSkill for the current sport.
 */
using UnityEngine;
using System.Collections.Generic;
using Olympic.Common;

public class GameCharacterSkillInfo
{
	public enum SkillType
	{
		None = -1,
		
		BalloonScoreUp 	= 1,
		FeverGaugeUp 	= 2,
		TimeUp 			= 3,
		StartScore 		= 4,
		
		LastTimeSec3 = 5,
        ItemBoxPercentUp = 6,
        CoinBonus = 7,
        FeverStartUp = 8,
        ExpUp = 9,
        LastTimeSec5 = 10,
        FinalFeverUp = 11,
        MaxFeverTimeUp = 12,
        ComboBonusScoreUp = 13,
	}
	
	private int m_skillId;
	private SkillType m_skill;
	private eSport m_gameType;
	private Dictionary<int, float> m_dictEffectValue = new Dictionary<int, float>();
	
	public GameCharacterSkillInfo(int skillId, SkillType skill, eSport gameType)
	{
		m_skillId = skillId;
		m_skill = skill;
		m_gameType = gameType;
	}
	
	public void AddEffectValue(int level, float effectValue01)
	{
		// A duplicate level keeps its first value, and later adds for that level are ignored.
		if(!m_dictEffectValue.ContainsKey(level))
		{
			m_dictEffectValue.Add(level, effectValue01);	
		}
	}
	
	public float GetEffectValue(int level)
	{
		if(m_dictEffectValue.ContainsKey(level))
		{
			return m_dictEffectValue[level];	
		}
		
		// Levels with no entry read as 0 instead of throwing.
		return 0.0f;
	}
	
	public bool IsEnableSkill(eSport game)
	{
		// A skill bound to eSport.None is enabled in every sport.
		if(eSport.None == m_gameType)
		{
			return true;	
		}
		
		return (game == m_gameType);
	}
	
	public int SkillId { get { return m_skillId; } }
	public SkillType Skill { get { return m_skill; } }
	public eSport GameType { get { return m_gameType; } }
}
