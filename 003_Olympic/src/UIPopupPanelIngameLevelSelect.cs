/*
 * Popup for choosing the in-game level of one sport before playing. Play looks up that sport's
 * GameLevelData, keeps the callback and shows the level; OnIn routes the three buttons to
 * OnClickFunction, which steps the level within 0 to 10 or passes the sport to the callback. The
 * found entry itself is changed, not a copy.
 */
using System;
using UnityEngine;

using Olympic.Common;

public class UIPopupPanelIngameLevelSelect : UIPopupPanel
{
    public UILabel  labelTitle;

    public UILabel  labelIngameLevel;

    public GameObject btnPlus;

    public GameObject btnMinus;

    public GameObject btnOk;

    GameLevelData   m_levelData;

    Action<eSport>  onPlayGame;
    
    protected override void OnIn( bool isFirstCall )
    {
        // Removing before adding keeps one handler per button even when OnIn runs again.
        UIEventListener.Get( btnPlus ).onClick -= OnClickFunction;
        UIEventListener.Get( btnMinus ).onClick -= OnClickFunction;
        UIEventListener.Get( btnOk ).onClick -= OnClickFunction;
        UIEventListener.Get( btnPlus ).onClick += OnClickFunction;
        UIEventListener.Get( btnMinus ).onClick += OnClickFunction;
        UIEventListener.Get( btnOk ).onClick += OnClickFunction;
    }

    public void Play( eSport _sport, Action<eSport> _palyGame )
    {
        m_levelData = GameData.Instance.GameLevel.Find( ( data ) => { return data.Sport == _sport; } );
        onPlayGame = _palyGame;

        // A sport with no level data shows an empty label, and clicks are then ignored.
        labelIngameLevel.text = ( m_levelData != null ) ? m_levelData.Level.ToString() : string.Empty;
    }

    void OnClickFunction( GameObject go )
    {
        if ( m_levelData == null )
            return;

        if ( btnPlus == go )
        {
            // The int sum is capped at 10 before the byte cast, so at 10 plus stays 10.
            m_levelData.Level = ( byte )Mathf.Min( ( m_levelData.Level + 1 ), 10 );

            labelIngameLevel.text = m_levelData.Level.ToString();
        }
        else if ( btnMinus == go )
        {
            // Clamping at 0 before the cast keeps 0 minus 1 from wrapping to 255.
            m_levelData.Level = ( byte )Mathf.Max( ( m_levelData.Level - 1 ), 0 );

            labelIngameLevel.text = m_levelData.Level.ToString();
        }
        else if ( btnOk == go )
        {
            // OK only reports the sport; the popup is not closed here.
            if ( onPlayGame != null )
                onPlayGame( m_levelData.Sport );
        }
    }
}

/// <summary>
/// Custom sport types numbered from Skeet at 0 to Archery at 5.
/// </summary>
public enum CustomSportType
{
	eCustomTypeSkeet,
	eCustomTypeTennis,
	eCustomTypeFootball,
	eCustomTypeTableTennis,
	eCustomTypeBasketBall,
	eCustomTypeArchery,
}
