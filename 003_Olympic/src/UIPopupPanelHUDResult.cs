/*
 * Result popup closed by its OK button. Settings writes fixed literal numbers into the level, exp,
 * coin and reward labels, configures the exp slider with level 38, and advances it once.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelHUDResult : UIPopupPanel
{

    public GameObject BtnOk;

    public UILabel labelLevelUp;
    public UILabel labelLevel;
    public UILabel labelExp;

    public UILabel labelExpLevel;
    public UILabel labelExpPercent;

    public UILabel labelPebbleCoin;
    public UILabel labelReward;

    public UISlider sliderExp;

    IngameUtility.UIEffectExpSlider m_expSlider = new IngameUtility.UIEffectExpSlider();

    public void Awake()
    {
        UIEventListener.Get(BtnOk).onClick += OnClickEvent;
    }

    protected override void OnIn(bool isFirstCall)
    {
  
    }

    public void Settings(GameSystemBase _gameSystemBase)
    {
        labelLevelUp.enabled = false;

        // These texts are literal strings; _gameSystemBase is not read anywhere in this method.
        labelLevel.text = "38"; 
        labelExp.text = "1,983";

        labelPebbleCoin.text = "3,728";
        labelReward.text = "3,719";

        m_expSlider.SetFinishType(IngameUtility.UIEffectFinType.Point);

        // The slider is linked to its widget, percent label and level label before SetPoint and
        // Update, so the update has targets to draw on.
        m_expSlider.SetLink(ref sliderExp);
        m_expSlider.SetInfo(ref labelExpPercent, false);

        m_expSlider.SetLevel(ref labelExpLevel, 38);
        m_expSlider.SetPoint(0f, 0.75f, 1f, 1f, null, false);

        m_expSlider.Update(1f, false);
    }

    private void OnClickEvent(GameObject go)
    {
        // The sender isn't checked; only BtnOk is subscribed in Awake.
        Out();
    }
}
