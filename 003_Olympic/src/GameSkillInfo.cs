/*
 * Holds skill data with level thresholds and their matching values.
 */
using System;

public class GameSkillInfo
{
	public int skillId;
	public int state;
	public int type;
	public int skillEffectId;
	public String name;
	public String desc;
	public int[] level = new int[]{0,10,15,20,25};
	public int[] value = new int[]{0,0,0,0,0};
	public int sportsType;
	
	public GameSkillInfo()
	{
	}
	
	/// <summary>
	/// Uses the last threshold not above _level: level 17 passes 0, 10 and 15, stops at 20, and
	/// returns value[2].
	/// </summary>
	public int GetValue(int _level)
	{
		int idx = 0;
		for(int i = 0; i < this.level.Length; i++)
		{
			if(_level >= this.level[i])
				idx = i;
			else
				break;
		}
		
		return this.value[idx];
	}
}
