using UnityEngine;

public class BalloonManager : MonoBehaviour
{
    //보너스 벌룬.
    public BalloonBase Balloon;

    //벌룬 포지션들.
    public Transform[] BalloonPositions;

    public delegate float MakeNextTimeFunc();

    public MakeNextTimeFunc onMakeNextItemTimeDelay;

    //타임정보들.
    protected float m_fNextItemTime; //다음 아이템 발생 시간.

    //각 요소를 0 으로 초기화하는 함수.
    void Awake()
    {
        // 0 means "no time set"; IsItemTime stays false until NextItem is called.
        m_fNextItemTime = 0;
    }

    //다음 아이템 발생 시간을 설정하는 함수.
    public void NextItem(float time)
    {
        if (onMakeNextItemTimeDelay != null)
        {
            // A delegate set from outside replaces the default random delay.
            m_fNextItemTime = time + onMakeNextItemTimeDelay();
        }
        else
        {
            m_fNextItemTime = time + MakeNextItemTimeDelay();
        }
    }

    //아이템 발생 시간일때 실행, 벌룬 출력.
    public void DoItem()
    {
        // Picks one of the spots at random; an empty BalloonPositions array throws here.
        Balloon.Show(BalloonPositions[Random.Range(0, BalloonPositions.Length)].position);
    }

    //시간에 따라 다음 아이템 발생 시간인지 판별해주는 함수.
    public bool IsItemTime(float time)
    {
        // Stays true from the set time on until NextItem sets a new time.
        return (m_fNextItemTime > 0) && (time >= m_fNextItemTime);
    }

    //아이템의 다음 발생시간 설정함수.
    protected float MakeNextItemTimeDelay()
    {
        //아이템 발생확률.
        float MinimumRate = Mathf.Clamp(CommonDefine.item_default_percent, CommonDefine.item_default_percent, CommonDefine.item_max_percent);
        //아이템 발생에 대한 랜덤한수를 생성.
        float RandTime = Random.Range(0.0f, 1.0f);
        //랜덤한수와 아이템 발생확률에 따라 벌룬수를 측정.
        int BalloonCount = (int)(RandTime / MinimumRate) + 1;

        // RandTime lies in 0..1, so BalloonCount lies in 1..10 and the delay in 5..50 seconds; for
        // example, 0.3 / 0.11 gives 2, plus 1 gives 3, which makes 15 seconds.
        return BalloonCount * CommonDefine.item_delay_time;//벌룬수에 따라 다음 발생 시간 계산
    }
}
