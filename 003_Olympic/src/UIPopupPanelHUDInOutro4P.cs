/*
 * Sets up the four-player bracket popup for a semifinal, final or consolation final. SettingsIntro
 * makes sure setup has run, configures the sport audio, and places a semifinal player in each
 * slot. It then hides the slots whose player is not in the current tournament, switches bracket
 * lines and match groups on by type, and stores the clip name. OnIn plays that clip when the panel
 * comes in, and OK closes the panel.
 */
using UnityEngine;

public class UIPopupPanelHUDInOutro4P : UIPopupPanel
{
	public GameObject btnOk;

	public GameObject goLineFinal;
	public GameObject goLine3Set;

    public UISprite spriteHead;
    public UILabel labelSportName;
    public UILabel labelTournamentType;
    public UIIngameHUDInOutro4PSlot[] slots;

    public GameObject[] goSemiFinal;
    public GameObject[] goFinal;
    public GameObject[] goWin3P;
    public GameObject[] goWin4P;
    public GameObject[] goLineFinalOutro;
    public GameObject[] goLineConsolationFinalOutro;
    public GameObject[] goMatch3P;
    public GameObject[] goMatch4P;

    private UIPopupPanelActiveSportAudio m_sportAudio;

    private string m_playAnimationName;
    private string[] m_animNames;
    private bool m_isAwake;

    public void Awake()
    {
		// Marks setup as done so that SettingsIntro calls Awake itself only when it has not yet
		// run.
		m_isAwake = true;

		UIEventListener.Get(btnOk).onClick += OnClickEvent;
		m_sportAudio  = transform.GetComponent<UIPopupPanelActiveSportAudio>();
        IngameUtility.FindAnimNames(animationObject, ref m_animNames);
    }

	protected override void OnIn(bool isFirstCall)
	{
        if (!string.IsNullOrEmpty(m_playAnimationName))
        {
            animationObject.Stop();
            animationObject.Play(m_playAnimationName);
        }
	}

    public void SettingsIntro(IngameRankingSystem rankingSystem, CommonDefine.TournamentType type, Olympic.Common.eSport sport)
    {
		// SettingsIntro can run before the panel was ever active, so the button, the audio
		// component and the clip names are set up here if needed.
		if (!m_isAwake)
			Awake();

		m_sportAudio.Settings(type, sport);

		// The goLineFinal line shows for the semifinal and the final, and goLine3Set shows only
		// for the consolation final.
		goLineFinal.SetActive(type != CommonDefine.TournamentType.ConsolationFinal);
		goLine3Set.SetActive(type == CommonDefine.TournamentType.ConsolationFinal);

        IngameRankingSystem.Tournament semifinal    = rankingSystem.GetTournament(CommonDefine.TournamentType.SemiFinal);
        IngameRankingSystem.Tournament currentTournament = rankingSystem.GetTournament(type);

        this.spriteHead.spriteName          = CommonSpriteName.GetIntroHead(GameData.Instance.CurrentGame);
        this.labelSportName.text            = I2.Loc.LocalizationManager.GetTermTranslation(GameData.Instance.CurrentGame.ToString()).ToUpper();
        this.labelTournamentType.text       = I2.Loc.LocalizationManager.GetTermTranslation(rankingSystem.TournamentType.ToString()).ToUpper();
    
        for(int i=0; i<slots.Length; i++)
        {
            // Slot i always holds semifinal player i, so later rounds keep the semifinal bracket
            // positions.
            this.slots[i].Setting(semifinal.players[i]);                        
        }

        // A slot ends up shown only if its player is also in the current tournament, because each
        // inner pass hides it first and shows it on a match; with an empty current tournament, the
        // slots are left as they were.
        for (int i = 0; i < semifinal.Count(); i++)
        {
            for (int j = 0; j < currentTournament.Count(); j++)
            {
                slots[i].Show(false);
                if (currentTournament.players[j] == semifinal.players[i])
                {
                    slots[i].Show(true);
                    break;
                }
            }
        }

        switch (type)
        {
            case CommonDefine.TournamentType.SemiFinal:
                // Clip names are indexed by the TournamentType value, so the clip order must
                // follow that enum.
                m_playAnimationName = m_animNames[(int)CommonDefine.TournamentType.SemiFinal];
                IngameUtility.SetActive(goSemiFinal, true);

                break;
            case CommonDefine.TournamentType.Final:
                m_playAnimationName = m_animNames[(int)CommonDefine.TournamentType.Final];
                IngameUtility.SetActive(goFinal, true);

                // Whether semifinal slot 2 won decides which winner group, goWin3P or goWin4P, is
                // shown in the final.
                if(semifinal.IsWin(2))
                {
                    IngameUtility.SetActive(goWin3P, true);
                }
                else
                {
                    IngameUtility.SetActive(goWin4P, true);
                }

                break;
            case CommonDefine.TournamentType.ConsolationFinal:
                m_playAnimationName = m_animNames[(int)CommonDefine.TournamentType.ConsolationFinal];

                // The consolation final shows the opposite match group, so a win for semifinal
                // slot 2 shows goMatch4P and hides goMatch3P.
                if(semifinal.IsWin(2))
                {
                    IngameUtility.SetActive(goMatch3P, false);
                    IngameUtility.SetActive(goMatch4P, true);
                }
                else
                {
                    IngameUtility.SetActive(goMatch3P, true);
                    IngameUtility.SetActive(goMatch4P, false);
                }
                break;
        }
        
    }

    private void OnClickEvent(GameObject go)
    {
        if(go == btnOk)
        {
            Out();
        }
    }
}
