/*
 * Base class for game characters, keeping id, grade, level, HP, attack and defence in protected
 * fields for subclasses to set, which the constructor starts at zero. MaxHpPoint is virtual and
 * returns 0 here, for subclasses to override, and AttachPoint returns the attack value. IsUseSkill
 * is true whenever m_useSkillList holds any skill under an int key.
 */
using System.Collections.Generic;

public class GameCharacterBase
{
	protected int m_id;
	protected int m_grade;
	protected int m_level;
	protected int m_prevHpPoint;
	protected int m_hpPoint;
	protected int m_attackPoint;
	protected int m_defencePoint;

	protected List<GameSkillInfo>	m_skillInfos = new List<GameSkillInfo>();
	protected Dictionary<int,GameSkillInfo> m_useSkillList = new Dictionary<int,GameSkillInfo>(); 	//사용중인 스킬들

	public GameCharacterBase()
	{
		m_id = 0;
		m_grade = 0;
		m_level = 0;
		m_hpPoint = 0;
		m_attackPoint = 0;
		m_defencePoint = 0;
	}

	public int Id			{
		get { return m_id; }
	}
	
	public int Grade		{
		get { return m_grade; }
	}

	public int Level		{
		get { return m_level; }
	}

	public int HpPoint		{
		get { return m_hpPoint; }
	}

	public virtual int MaxHpPoint	{
		get { return 0; }
	}

	public int AttachPoint 	{
		get { return m_attackPoint; }
	}

	public bool IsUseSkill
	{
		get	{	return 0 !=	m_useSkillList.Count; }
	}

	public List<GameSkillInfo>	SkillInfos
	{
		get { return m_skillInfos; }
	}
}
