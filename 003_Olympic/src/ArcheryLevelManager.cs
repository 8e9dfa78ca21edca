using UnityEngine;

/// <summary>
/// Target distance and wind of an archery match, from the level's ArcheryLevelTable row: the wind
/// range grows by the row's increments after every set.
/// </summary>
public class ArcheryLevelManager : MonoBehaviour
{
	private float m_windMin;
	private float m_windMax;
	private float m_windMinIncresement;
	private float m_windMaxIncresement;
	private int m_targetDistance;
	private bool m_isAwake;

	private static ArcheryLevelManager m_instance;

	public static ArcheryLevelManager Instance
	{
		get { return m_instance; }
	}

	void Awake()
	{
		m_isAwake = true;
		m_instance = this;
	}

	/// <summary>
	/// Init can run before Awake, so it calls Awake itself to set Instance first. An unknown level
	/// reads as 0 from the table: no wind and a distance of 0.
	/// </summary>
	public void Init(int _gameLevel)
	{
		if (!m_isAwake)
		{
			Awake();
		}

		ArcheryLevelTable table = TableManager.Instance.ArcheryLevel;
		m_windMin = table.GetWindMin(_gameLevel);
		m_windMax = table.GetWindMax(_gameLevel);
		m_windMinIncresement = table.GetWindMinIncresement(_gameLevel);
		m_windMaxIncresement = table.GetWindMaxIncresement(_gameLevel);
		m_targetDistance = table.GetTargetDistance(_gameLevel);
	}

	/// <summary>
	/// Called after each set: the next set's wind is drawn from a wider, stronger range.
	/// </summary>
	public void NextRound()
	{
		m_windMin += m_windMinIncresement;
		m_windMax += m_windMaxIncresement;
	}

	/// <summary>
	/// Distance from the shooting line to the target in metres.
	/// </summary>
	public int GetTargetDistance()
	{
		return m_targetDistance;
	}

	/// <summary>
	/// Wind for one arrow: a strength drawn from the set's range, rounded to a tenth (so a strength
	/// under 0.05 is no wind at all), blowing in a random direction across the range.
	/// </summary>
	public Vector2 GetWindSpeed()
	{
		float strength = Mathf.Round(Random.Range(m_windMin, m_windMax) * 10f) / 10f;
		if (strength <= 0f)
		{
			return Vector2.zero;
		}

		float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * strength;
	}
}
