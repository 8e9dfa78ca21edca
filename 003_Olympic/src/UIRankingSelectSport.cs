using UnityEngine;
using System;
using Olympic.Common;

/// <summary>
/// Ranking Select Sports scripts.
/// </summary>
public class UIRankingSelectSport : MonoBehaviourObject
{
    [SerializeField]
    GameObject[] sportIcons;

    Animation[] m_iconAnimation;

    int m_selectIndex = 0;
    /// <summary>
    /// Four visible slots; slot 0 holds the icon two ahead of the selection, slot 3 the one behind
    /// it.
    /// </summary>
    int[] m_positionIndex = new int[4];
    string[,] m_animationName = {
                                    { "RankingListContinetIdle1", "RankingListContinetPrev4", "RankingListContinetNext1" },
                                    { "RankingListContinetIdle2", "RankingListContinetPrev3", "RankingListContinetNext2" },
                                    { "RankingListContinetIdle3", "RankingListContinetPrev2", "RankingListContinetNext3" },
                                    { "RankingListContinetIdle4", "RankingListContinetPrev1", "RankingListContinetNext4" }
                                };

    public eSport CurrentSport
    {
        // The selection index maps straight onto eSport, so icon order must match the enum order.
        get { return (eSport)m_selectIndex; }
    }

    void Awake()
    {
        // sportIcons and m_iconAnimation stay the same length; every icon needs an Animation
        // component.
        m_iconAnimation = new Animation[sportIcons.Length];
        for (int i = 0; i < m_iconAnimation.Length; i++)
        {
            m_iconAnimation[i] = sportIcons[i].GetComponent<Animation>();
        }
    }

    /// <summary>
    /// 초기 셋팅
    /// </summary>
    public void Init()
    {
        // Index must be set before PlayAnimation, which reads m_positionIndex to decide which
        // icons are shown.
        IndexSetting(0);
        PlayAnimation(ERankingSportActionIndex.eIdle);
    }

    /// <summary>
    /// 왼쪽방향으로 이동
    /// </summary>
    public void PrevMove()
    {
        // Moving left updates the indices first, so the animation runs on the new visible set.
        IndexSetting(m_selectIndex - 1);
        PlayAnimation(ERankingSportActionIndex.eLeftMove);
    }

    /// <summary>
    /// 오른족방향으로 이동
    /// </summary>
    public void NextMove()
    {
        // Moving right animates the old visible set first and only then shifts the indices;
        // swapping these two lines changes which icons animate.
        PlayAnimation(ERankingSportActionIndex.eRightMove);
        IndexSetting(m_selectIndex + 1);
    }

    /// <summary>
    /// 표시되는 아이콘에 애니메이션을 재생한다.
    /// </summary>
    /// <param name="_actionIndex"></param>
    void PlayAnimation(ERankingSportActionIndex _actionIndex)
    {
        // 표시 위치에 없는 아이콘은 꺼준다
        for (int i = 0; i < sportIcons.Length; i++)
        {
            // Icons outside the four visible slots are hidden so only the rotating set appears.
            sportIcons[i].SetActive(IsActiveIcon(i));
        }
        // 표시 위치의 아이콘만 애니메이션 재생
        int index = 0;
        for (int i = 0; i < m_positionIndex.Length; i++)
        {
            index = m_positionIndex[i];
            // Row i of m_animationName belongs to slot i, and the column is the action, so the
            // enum values must be 0 to 2 in table order.
            m_iconAnimation[index].Play(m_animationName[i, (int)_actionIndex]);
        }
    }

    /// <summary>
    /// 해당 아이콘이 표시 위치에 있는지 확인한다.
    /// </summary>
    /// <param name="_iconIndex">확인할 아이콘의 Index</param>
    /// <returns></returns>
    bool IsActiveIcon(int _iconIndex)
    {
        for (int i = 0; i < m_positionIndex.Length; i++)
        {
            if (_iconIndex == m_positionIndex[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 나타날 아이콘의 Index를 변경, 셋팅함
    /// </summary>
    /// <param name="_selectIndex">현재 선택된 Index</param>
    void IndexSetting(int _selectIndex)
    {
        m_selectIndex = _selectIndex;
        GetIndex(ref m_selectIndex);
        SportRankingDataManager.Instance.selectedSportType = (eSport)m_selectIndex;

        // Slots take offsets +2, +1, 0, -1 from the selection; with 5 icons and selection 4 this
        // gives 1, 0, 4, 3.
        int compareIndex = 2;
        for (int i = 0; i < m_positionIndex.Length; i++)
        {
            m_positionIndex[i] = m_selectIndex + compareIndex;
            GetIndex(ref m_positionIndex[i]);
            compareIndex--;
        }
    }

    /// <summary>
    /// 배열 오버 체크해주는거~
    /// </summary>
    /// <param name="_index"> 체크할 인덱스 포인터를 넘겨주삼~ </param>
    void GetIndex(ref int _index)
    {
        // Wraps by a single length only, so it holds for inputs within one length outside the
        // range, which the offsets of at most two keep true as long as there are at least three
        // icons.
        if (_index < 0)
        {
            _index = _index + sportIcons.Length;
        }
        else if (_index >= sportIcons.Length)
        {
            _index = _index - sportIcons.Length;
        }
    }
}
