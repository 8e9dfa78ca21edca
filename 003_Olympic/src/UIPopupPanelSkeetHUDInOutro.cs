/*
 * Intro and outro panel for skeet tournaments. Awake wires the OK button to Out, caches clip names
 * and hides every layout. Settings picks the intro clip by tournament type, sets up audio and
 * header text, and shows either the semi-final layout or a final layout. The final layout
 * highlights slot 0 against the opponent found among the semi-final slots. Every player card is
 * then filled from the semi-final roster.
 */
using UnityEngine;
using System;


public class UIPopupPanelSkeetHUDInOutro : UIPopupPanel
{
    [Serializable]
    public class Player
    {
        public UITexture photo;
        public UISprite flag;
        public UISprite back;
        public UILabel name;
    }

    public GameObject btnOK;

    public UISprite     spriteIcon;
    public UISprite     spriteMedal;
    public UILabel      labelSportName;

    public UILabel      lableSemiFinal;
    public UILabel      labelFinal;

    public Player[]     players;

    public GameObject[] gobjSemiFinal;
    public GameObject[] gobjFinal;
    public GameObject[] gobjMatch2P;
    public GameObject[] gobjMatch3P;
    public GameObject[] gobjMatch4P;

    private UIPopupPanelActiveSportAudio m_sportAudio;
    private string[] m_animNames;

    private void Awake()
    {
        UIEventListener.Get(btnOK).onClick += OnClickedEvent;

        m_sportAudio = GetComponent<UIPopupPanelActiveSportAudio>();

        IngameUtility.FindAnimNames(animationObject, ref m_animNames);

        IngameUtility.SetActive(gobjSemiFinal, false);
        IngameUtility.SetActive(gobjFinal, false);
        IngameUtility.SetActive(gobjMatch2P, false);
        IngameUtility.SetActive(gobjMatch3P, false);
        IngameUtility.SetActive(gobjMatch4P, false);
    }
    
    protected override void OnIn(bool isFirstCall)
    {
    }

    //=============================================================================================

    public void Settings(IngameRankingSystem rankingSystem, CommonDefine.TournamentType type)
    {
        // Clip 0 opens a semi-final and clip 1 opens any other type, so clip order on the
        // Animation matters.
        inAnimationName = m_animNames[1];
        if (type == CommonDefine.TournamentType.SemiFinal)
        {
            inAnimationName = m_animNames[0];
        }

        m_sportAudio.Settings(type, Olympic.Common.eSport.Skeet);

        IngameRankingSystem.Tournament tournamentSemiFinal = rankingSystem.GetTournament(CommonDefine.TournamentType.SemiFinal);

        spriteIcon.spriteName = CommonSpriteName.GetIntroHead(GameData.Instance.CurrentGame);
        labelSportName.text = GameData.Instance.CurrentSportName();
        lableSemiFinal.text = rankingSystem.TournamentTypeName();
        // Both labels get the same tournament name.
        labelFinal.text = rankingSystem.TournamentTypeName();

        if (type == CommonDefine.TournamentType.SemiFinal)
        {
            IngameUtility.SetActive(gobjSemiFinal, true);
            for (int i = 0; i < players.Length; ++i)
            {
                // In the semi-final no card has a back sprite.
                players[i].back.enabled = false;
            }
        }
        else
        {
            IngameRankingSystem.Tournament tournament = rankingSystem.GetTournament(type);

            int opponentSlot = 0;
            // Finds which semi-final slot holds the second player of this tournament; slot 0 is
            // skipped, so opponentSlot stays 0 when no match is found.
            for (int i = 1; i < IngameRnkingSystemUtility.Count(tournamentSemiFinal); ++i)
            {
                if (tournament.players[1] == tournamentSemiFinal.players[i])
                {
                    opponentSlot = i;
                    break;
                }
            }

            switch (opponentSlot)
            {
                // An opponentSlot of 0 shows no match layout.
                case 1: IngameUtility.SetActive(gobjMatch2P, true); break;
                case 2: IngameUtility.SetActive(gobjMatch3P, true); break;
                case 3: IngameUtility.SetActive(gobjMatch4P, true); break;
            }

            // A final shows medal 1; any other non-semi-final type shows medal 3.
            if (type == CommonDefine.TournamentType.Final)
            {
                spriteMedal.spriteName = CommonSpriteName.GetOutroMedalIcon(1);
            }
            else
            {
                spriteMedal.spriteName = CommonSpriteName.GetOutroMedalIcon(3);
            }

            IngameUtility.SetActive(gobjFinal, true);
            for (int i = 0; i < players.Length; ++i)
            {
                // Backs cover every card except slot 0 and the opponent's. With opponentSlot 2,
                // cards 1 and 3 are covered; with opponentSlot 0, every card but slot 0 is
                // covered.
                players[i].back.enabled = (i != 0 && opponentSlot != i);
            }
        }

        // Cards follow semi-final slot order, so card indices match opponentSlot and the roster
        // must have at least players.Length entries.
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].photo.mainTexture = tournamentSemiFinal.players[i].image;
            players[i].flag.spriteName = tournamentSemiFinal.players[i].flag;
            players[i].name.text = tournamentSemiFinal.players[i].name;
        }
    }

    private void OnClickedEvent(GameObject go)
    {
        // Pressing OK closes the panel.
        Out();
    }
}
