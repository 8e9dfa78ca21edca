/*
 * Shows item box pickups on the HUD. Init subscribes four handlers to the game's item and
 * game-money events. DoItem restarts a coroutine for each item type that shows its object, plays
 * its animations and hides it again. Game money runs through its own play, update and stop events,
 * and Awake hides all four objects first.
 */
using UnityEngine;
using System.Collections;

public class UIIngameItemBox : MonoBehaviour
{
    public GameObject GoTimeExtend;
    public GameObject GoFeverExtend;
    public GameObject GoScoreUp;
    public GameObject GoGameMoney;

    public Animation AnimGameMoney;

    public UISprite SpriteIcon;
    public UILabel LabelTime;
    public UILabel LabelGameMoney;
	// Use this for initialization
	void Awake() {
        GoTimeExtend.SetActive(false);
        GoFeverExtend.SetActive(false);
        GoScoreUp.SetActive(false);
        GoGameMoney.SetActive(false);
	}

    public void Init(GameSystemBase _gameSystemBase)
    {
        _gameSystemBase.GameMain.AddEvent_DoItem(DoItem);
        _gameSystemBase.GameMain.AddEvent_PlayGameMoney(OnPlayGameMoney);
        _gameSystemBase.GameMain.AddEvent_StopGameMoney(OnStopGameMoney);
        _gameSystemBase.GameMain.AddEvent_UpdateGameMoney(OnUpdateGameMoney);
    }

    private void DoItem(CommonDefine.ItemBoxItemType _itemType)
    {
        switch (_itemType)
        {
            case CommonDefine.ItemBoxItemType.TimeUpSec:
                // Stopping by the same string name first makes a repeat pickup restart its display
                // rather than run a second copy alongside it.
                StopCoroutine("CoPlayTimeUp");
                StartCoroutine("CoPlayTimeUp");
                break;
            case CommonDefine.ItemBoxItemType.AddFeverPoint:
                StopCoroutine("CoPlayFever");
                StartCoroutine("CoPlayFever");
                break;
            case CommonDefine.ItemBoxItemType.AddScoreBonus:
                StopCoroutine("CoPlayScoreBonus");
                StartCoroutine("CoPlayScoreBonus");
                break;
            case CommonDefine.ItemBoxItemType.AddGameMoney:
                // Game money has no display here; the game-money events handle it.
                break;
        }
    }

    private void OnPlayGameMoney()
    {
        GoGameMoney.SetActive(true);
        GoGameMoney.GetComponent<Animation>().Play("HUD_ItemBoxGameMoneyIntro");
    }

    private void OnUpdateGameMoney(int _gameMoneyCount)
    {
        LabelGameMoney.text = _gameMoneyCount.ToString();
        AnimGameMoney.Play("HUD_ItemBoxGameMoney");
    }

    private void OnStopGameMoney()
    {
        StartCoroutine(IngameUtility.WaitForObject_Animation(GoGameMoney, "HUD_ItemBoxGameMoneyOutro"));
    }

    private IEnumerator CoPlayScoreBonus()
    {
        // The intro's real duration is measured so that it can be subtracted from the bonus time
        // below.
        float lastTime = Time.realtimeSinceStartup;
        SpriteIcon.fillAmount = 1.0f;
        GoScoreUp.SetActive(true);
        Animation animation = GoScoreUp.GetComponent<Animation>();
        yield return StartCoroutine(IngameUtility.WaitForAnimation(animation,"HUD_ItemBoxScoreUpIntro"));

        // The drain lasts whatever remains of item_scorebonus_time after the intro: with 10
        // seconds and a 1-second intro, the fill empties over 9 seconds. If the intro took longer
        // than the bonus time, the loop is skipped.
        lastTime = CommonDefine.item_scorebonus_time - (Time.realtimeSinceStartup - lastTime);
        float deltaTime = 0.0f;
        while (deltaTime < lastTime)
        {
            deltaTime += Time.deltaTime;
            // Capping deltaTime makes the last frame land exactly on zero fill.
            if (deltaTime >= lastTime)
                deltaTime = lastTime;
            SpriteIcon.fillAmount = Mathf.Lerp(1.0f, 0.0f, Mathf.Clamp01(deltaTime / lastTime));
            yield return null;
        }

        yield return StartCoroutine(IngameUtility.WaitForAnimation(animation,"HUD_ItemBoxScoreUpOutro"));
        GoScoreUp.SetActive(false);
    }

    private IEnumerator CoPlayTimeUp()
    {
        // The n0 format adds a plus sign and group separators, so 5 shows as "+5".
        LabelTime.text = string.Format("+{0:n0}", CommonDefine.item_timeupbonus);
        GoTimeExtend.SetActive(true);
        Animation animation = GoTimeExtend.GetComponent<Animation>();
        yield return StartCoroutine(IngameUtility.WaitForAnimation(animation, "HUD_ItemBoxTimeExtend"));
        GoTimeExtend.SetActive(false);
    }

    private IEnumerator CoPlayFever()
    {
        GoFeverExtend.SetActive(true);
        Animation animation = GoFeverExtend.GetComponent<Animation>();
        yield return StartCoroutine(IngameUtility.WaitForAnimation(animation,"HUD_ItemBoxFeverExtend"));
        GoFeverExtend.SetActive(false);
    }
}
