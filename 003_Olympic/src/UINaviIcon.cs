/*
 * Animates one navigation bar button as the selection moves. Each icon compares its own IconOrder
 * with the selected one and moves to the left, to the right or to the on position. It chooses the
 * clip from the state it was in, then stores the new state. Clip names come from a table indexed
 * by IconAnimation, and the enable and disable clips can also be triggered directly.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour for _animation 
/// </summary>
public class UINaviIcon : MonoBehaviourObject
{
    #region enum
    public enum IconAnimation
    {
        None = -1,
        LeftIdle,
        RightIdle,
        LeftMove,
        RightMove,
        LeftOff,
        RightOff,
        LeftOn,
        RightOn,
        OnIdle,
        OnEnable,
        OnDisable,
        Count
    }

    /// <summary>
    /// Left-to-right position of each icon. Play compares these values, and UIPopupPanelNavi uses
    /// them as indices into its icon array.
    /// </summary>
    public enum IconOrder
    {
        None = -1,
        Home,
        Equip,
        MailBox,
        Reward,
        Rank,
        Count
    }

    public enum IconState
    {
        None = -1,
        On,
        Left,
        Right,
        Count
    }
    #endregion

    #region public variable
    public IconOrder iconOrder;
    public IconState iconState;
    #endregion

    #region private variable
    /// <summary>
    /// Indexed by (int)IconAnimation, so the order must match the enum from LeftIdle (0) to
    /// OnDisable (10). None and Count have no entry.
    /// </summary>
    readonly string[] m_animationName =
    {
        "Navi_Btn_IdleL",
        "Navi_Btn_IdleR",
        "Navi_Btn_MoveToL",
        "Navi_Btn_MoveToR",
        "Navi_Btn_Disable_OffToL",
        "Navi_Btn_Disable_OffToR",
        "Navi_Btn_OnFromL",
        "Navi_Btn_OnFromR",
        "Navi_Btn_IdleOn",
        "Navi_Btn_Enable",
        "Navi_Btn_Disable"
    };
    #endregion

    #region public function
    /// <summary>
    /// Play animation by current button state.
    /// </summary>
    /// <param name="_selectIcon"></param>
    public void Play(IconOrder _selectIcon)
    {
        // Example with Home selected, then MailBox (2) chosen: Home (0) goes from On to Left with
        // LeftOff, Equip (1) from Right to Left with LeftMove, and MailBox from Right to On with
        // RightOn. Reward and Rank stay Right and play no clip, because an icon already on the
        // target side only has its state rewritten.
        if (iconOrder > _selectIcon)
        {
            switch (iconState)
            {
                case IconState.On:
                    PlayAnimation(IconAnimation.RightOff);
                    break;
                case IconState.Left:
                    PlayAnimation(IconAnimation.RightMove);
                    break;
            }
            iconState = IconState.Right;
        }
        else if (iconOrder < _selectIcon)
        {
            switch (iconState)
            {
                case IconState.On:
                    PlayAnimation(IconAnimation.LeftOff);
                    break;
                case IconState.Right:
                    PlayAnimation(IconAnimation.LeftMove);
                    break;
            }
            iconState = IconState.Left;
        }
        else
        {
            switch (iconState)
            {
                case IconState.Left:
                    PlayAnimation(IconAnimation.LeftOn);
                    break;
                case IconState.Right:
                    PlayAnimation(IconAnimation.RightOn);
                    break;
            }
            iconState = IconState.On;
        }
    }

    public void PlayEndableAnimation()
    {
        PlayAnimation(IconAnimation.OnEnable);
    }
    public void PlayDisableAnimation()
    {
        PlayAnimation(IconAnimation.OnDisable);
    }
    #endregion
    #region private function
    // animation function
    void PlayAnimation(IconAnimation _iconAnimation)
    {
        // Play alone does not rewind a clip that is already running. Stopping first restarts the
        // clip, for example when the enable clip is replayed.
        _animation.Stop();
        _animation.Play(m_animationName[(int)_iconAnimation]);
    }
    #endregion
}
