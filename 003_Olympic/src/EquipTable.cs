/*
 * Returns the equipment row for a sport and a level from a two-key index in Data, using the sport
 * enum's integer value as the first key.
 */
using UnityEngine;
using BaseCommon;


public class EquipTable : BaseTable {
	public EquipTable( )
	{
    }

	public BaseEquip GetEquip( Olympic.Common.eSport sport, int level )
	{
		return Data.BaseEquips_SportKey_Level[(int)(sport), level];
	}
    
}
