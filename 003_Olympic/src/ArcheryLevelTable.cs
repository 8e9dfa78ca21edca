/*
 * Reads archery settings for a difficulty level from the shared table data. GetBaseArchery finds a
 * row whose Difficulty equals the level. Each getter returns one field of that row, or 0 when no
 * row matches.
 */
using System.Xml.Serialization;
using BaseCommon;

public class ArcheryLevelTable : BaseTable
{
    public ArcheryLevelTable()
    {
    }

    /// <summary>
    /// List.Find returns the first matching row, so a later row with the same Difficulty is never
    /// reached. It returns null when nothing matches.
    /// </summary>
    public BaseArchery GetBaseArchery(int _level)
    {
        return Data.BaseArcherys.Find(data => data.Difficulty == _level);
    }

	public float GetWindMin(int _level)
	{
		BaseArchery baseArchery = GetBaseArchery(_level);
		if (baseArchery == null)
		{
			return 0;
		}

		return baseArchery.WindMin;
	}

	public float GetWindMinIncresement(int _level)
	{
		BaseArchery baseArchery = GetBaseArchery(_level);
		if (baseArchery == null)
		{
			return 0;
		}

		return baseArchery.WinMinIncresement;
	}

	public float GetWindMax(int _level)
	{
		BaseArchery baseArchery = GetBaseArchery(_level);
		if (baseArchery == null)
		{
			return 0;
		}

		return baseArchery.WindMax;
	}

	public float GetWindMaxIncresement(int _level)
	{
		BaseArchery baseArchery = GetBaseArchery(_level);
		if (baseArchery == null)
		{
			return 0;
		}

		return baseArchery.WinMaxIncresement;
	}

	public int GetTargetDistance(int _level)
	{
		BaseArchery baseArchery = GetBaseArchery(_level);
		if (baseArchery == null)
		{
			return 0;
		}

		return baseArchery.TargetDistance;
	}
}
