using UnityEngine;

/// <summary>
/// Stations, pigeons and bullets of one skeet match. Each station (or shoot-off) supplies one
/// bullet per pigeon it launches; bullets left over carry on to the next station.
/// </summary>
public class ClayRoundManager : MonoBehaviour
{
    /// <summary>
    /// A shoot-off is one pigeon, repeated while the scores stay level.
    /// </summary>
    public const int ShootOffPigeonCount = 1;

    private int m_station;
    private int m_pigeonCount;
    private int m_firedPigeonCount;
    private int m_bullet;
    private int m_supplyBullet;

    /// <summary>
    /// 1-based station; 0 before the first one.
    /// </summary>
    public int Station { get { return m_station; } }
    public int PigeonCount { get { return m_pigeonCount; } }
    public int FiredPigeonCount { get { return m_firedPigeonCount; } }
    public int Bullet { get { return m_bullet; } }
    public int SupplyBullet { get { return m_supplyBullet; } }

    public bool IsLastStation { get { return m_station >= ClayDefine.MaxRoundNumber; } }

    /// <summary>
    /// True once every pigeon of the station has left the launcher.
    /// </summary>
    public bool IsEndStation { get { return m_firedPigeonCount >= m_pigeonCount; } }

    public void Init()
    {
        m_station = 0;
        m_pigeonCount = 0;
        m_firedPigeonCount = 0;
        m_bullet = 0;
        m_supplyBullet = 0;
    }

    public void NextStation(int pigeonCount)
    {
        ++m_station;
        Supply(pigeonCount);
    }

    /// <summary>
    /// The station number stays; the shoot-off gets its own pigeons and bullets.
    /// </summary>
    public void ShootOff()
    {
        Supply(ShootOffPigeonCount);
    }

    private void Supply(int pigeonCount)
    {
        m_pigeonCount = pigeonCount;
        m_firedPigeonCount = 0;
        m_supplyBullet = pigeonCount;
        m_bullet += m_supplyBullet;
    }

    public bool IsRemainBullet()
    {
        return m_bullet > 0;
    }

    public void UseBullet()
    {
        if (m_bullet > 0)
        {
            --m_bullet;
        }
    }

    /// <summary>
    /// Counts a pigeon that has been launched.
    /// </summary>
    public void SuccessedFirePigon()
    {
        ++m_firedPigeonCount;
    }
}
