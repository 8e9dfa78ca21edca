/*
 * Drives the two-player tournament intro and result popup. Awake hooks up the OK button, reads the
 * panel's clip names, and builds a list of three clips for each win or loss and tournament type.
 * SettingsIntro or SettingsOutro fills the slots, picks the clip name and starts the audio, but
 * the clip itself plays only when the panel comes in through OnIn. Pressing OK stops the clip list
 * that PlayAudio last started and closes the panel.
 */
using UnityEngine;

public class UIPopupPanelHUDInOutro2P : UIPopupPanel
{
    /// <summary>
    /// Members index m_animNames, so the clip order on animationObject must be intro, won outro,
    /// then lost outro.
    /// </summary>
    public enum AnimType
    {
        Intro,
        OutroWon,
        OutroLost,
    }

    public GameObject btnOk;

    public UISprite spriteHead;
    public UILabel labelSportName;
    public UILabel labelTournamentType;
    public UIIngameHUDInOutro2PSlot[] slots;
    public AudioClip audioIntro;
    public AudioClip audioOutro;
    public AudioClip audioOutroFinal;
    public AudioClip audioWin;
    public AudioClip audioLose;
    public AudioClip audioVoxWinGold;
    public AudioClip audioVoxWinSilver;
    public AudioClip audioVoxWinBronze;
    public AudioClip audioVoxComSemi3rd;
    public AudioClip audioVoxLoseSemiFinal;

    /// <summary>
    /// Holds the lists played on a win or a loss, keyed by tournament type; only SemiFinal, Final
    /// and ConsolationFinal get entries.
    /// </summary>
    private System.Collections.Generic.Dictionary<CommonDefine.TournamentType, System.Collections.Generic.List<AudioClip>> m_dictWin = new System.Collections.Generic.Dictionary<CommonDefine.TournamentType, System.Collections.Generic.List<AudioClip>>();
    private System.Collections.Generic.Dictionary<CommonDefine.TournamentType, System.Collections.Generic.List<AudioClip>> m_dictLose = new System.Collections.Generic.Dictionary<CommonDefine.TournamentType, System.Collections.Generic.List<AudioClip>>();

    /// <summary>
    /// PlayAudio sets this together with m_currType, so StopAudio stops exactly the clips that were
    /// started.
    /// </summary>
    private System.Collections.Generic.Dictionary<CommonDefine.TournamentType, System.Collections.Generic.List<AudioClip>> m_dictCurr;

    private CommonDefine.TournamentType m_currType;

    private string[] m_animNames;
    /// <summary>
    /// The Settings methods choose this name and OnIn plays it; it stays empty until one of them
    /// runs.
    /// </summary>
    private string m_playAnimName;

    // Use this for initialization
    private void Awake()
    {
        UIEventListener.Get(btnOk).onClick += OnClickEvent;
        IngameUtility.FindAnimNames(animationObject, ref m_animNames);

        m_dictWin.Add(CommonDefine.TournamentType.SemiFinal, new System.Collections.Generic.List<AudioClip>());
        m_dictWin.Add(CommonDefine.TournamentType.Final, new System.Collections.Generic.List<AudioClip>());
        m_dictWin.Add(CommonDefine.TournamentType.ConsolationFinal, new System.Collections.Generic.List<AudioClip>());
        m_dictLose.Add(CommonDefine.TournamentType.SemiFinal, new System.Collections.Generic.List<AudioClip>());
        m_dictLose.Add(CommonDefine.TournamentType.Final, new System.Collections.Generic.List<AudioClip>());
        m_dictLose.Add(CommonDefine.TournamentType.ConsolationFinal, new System.Collections.Generic.List<AudioClip>());

        // Each list is a result sting, then outro music, then a voice clip; for example, losing
        // the Final plays audioLose, audioOutroFinal and audioVoxWinSilver.
        m_dictWin[CommonDefine.TournamentType.SemiFinal].Add(audioWin);
        m_dictWin[CommonDefine.TournamentType.SemiFinal].Add(audioOutro);
        m_dictWin[CommonDefine.TournamentType.SemiFinal].Add(audioVoxComSemi3rd);

        m_dictWin[CommonDefine.TournamentType.ConsolationFinal].Add(audioWin);
        m_dictWin[CommonDefine.TournamentType.ConsolationFinal].Add(audioOutro);
        m_dictWin[CommonDefine.TournamentType.ConsolationFinal].Add(audioVoxWinBronze);

        m_dictWin[CommonDefine.TournamentType.Final].Add(audioWin);
        m_dictWin[CommonDefine.TournamentType.Final].Add(audioOutroFinal);
        m_dictWin[CommonDefine.TournamentType.Final].Add(audioVoxWinGold);

        m_dictLose[CommonDefine.TournamentType.SemiFinal].Add(audioLose);
        m_dictLose[CommonDefine.TournamentType.SemiFinal].Add(audioOutro);
        m_dictLose[CommonDefine.TournamentType.SemiFinal].Add(audioVoxLoseSemiFinal);

        m_dictLose[CommonDefine.TournamentType.ConsolationFinal].Add(audioLose);
        m_dictLose[CommonDefine.TournamentType.ConsolationFinal].Add(audioOutro);
        m_dictLose[CommonDefine.TournamentType.ConsolationFinal].Add(audioVoxComSemi3rd);

        m_dictLose[CommonDefine.TournamentType.Final].Add(audioLose);
        m_dictLose[CommonDefine.TournamentType.Final].Add(audioOutroFinal);
        m_dictLose[CommonDefine.TournamentType.Final].Add(audioVoxWinSilver);
    }
    protected override void OnIn(bool isFirstCall)
    {
        // Plays the clip picked by the last Settings call each time the panel comes in; if no clip
        // was picked, only the slot animations run.
        if (!string.IsNullOrEmpty(m_playAnimName))
        {
            animationObject.Stop();
            animationObject.Play(m_playAnimName);
        }
        foreach (var item in slots)
        {
            item.PlayAnimation();
        }
    }

    public void SettingsIntro(IngameRankingSystem rankingSystem)
    {
        // Slot i shows player i of the current tournament, so there must be no more slots than
        // players.
        IngameRankingSystem.Tournament tournament = rankingSystem.GetCurrentTournament();

        spriteHead.spriteName = CommonSpriteName.GetIntroHead(GameData.Instance.CurrentGame);
        labelSportName.text = GameData.Instance.CurrentSportName();
        labelTournamentType.gameObject.SetActive(true);
        labelTournamentType.text = rankingSystem.TournamentTypeName();

        // Each slot takes the next number from this UniqueNumber, built with 0 and 4, which is
        // cleared once all slots are set.
        UniqueNumber num = new UniqueNumber(0, 4);
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Settings(UIIngameHUDInOutro2PSlot.Type.Intro,
                              tournament.players[i],
                              tournament.IsWin(i),
                              (int)UIIngameHUDInOutro2PSlot.CounterType.Default,
                              num.GetNumber());
        }
        num.Clear();

        // The intro audio starts at once, while the intro clip waits for OnIn.
        m_playAnimName = m_animNames[(int)AnimType.Intro];
        AudioManager.Instance.PlayAudioClip(audioIntro);
    }

    public void SettingsOutro(IngameRankingSystem rankingSystem, CommonDefine.TournamentType _tournamentType)
    {
        IngameRankingSystem.Tournament tournamentInfo = rankingSystem.GetTournament(_tournamentType);
        spriteHead.spriteName = CommonSpriteName.GetIntroHead(GameData.Instance.CurrentGame);
        labelSportName.text = GameData.Instance.CurrentSportName();
        // Results hide the tournament label, and SettingsIntro shows it again.
        labelTournamentType.gameObject.SetActive(false);

        // This stays false if no slot's player has isMe set, which selects the lost outro and the
        // lose audio.
        bool bIsMeWon = false;
        // Only these three types fill the slots; any other type leaves the slots as they were and
        // bIsMeWon false.
        switch (_tournamentType)
        {
            case CommonDefine.TournamentType.SemiFinal:
                // Semifinal results use Ranking slots with the default counter for both players.
                for (int i = 0,type=0; i < slots.Length; i++)
                {
                    type = (int)UIIngameHUDInOutro2PSlot.CounterType.Default;
                    slots[i].Settings(UIIngameHUDInOutro2PSlot.Type.Ranking,
                                      tournamentInfo.players[i],
                                      tournamentInfo.IsWin(i),
                                      type);
                    if (tournamentInfo.players[i].isMe == true)
                        bIsMeWon = tournamentInfo.IsWin(i);
                }
                break;
            case CommonDefine.TournamentType.Final:
                for (int i = 0, type = 0; i < slots.Length; i++)
                {
                    // In the Final, the winner's slot gets the gold counter and the loser's slot
                    // gets silver.
                    type = tournamentInfo.IsWin(i) ? (int)UIIngameHUDInOutro2PSlot.CounterType.Gold : (int)UIIngameHUDInOutro2PSlot.CounterType.Silver;
                    slots[i].Settings(UIIngameHUDInOutro2PSlot.Type.Outro,
                                      tournamentInfo.players[i],
                                      tournamentInfo.IsWin(i),
                                      type);
                    if (tournamentInfo.players[i].isMe == true)
                        bIsMeWon = tournamentInfo.IsWin(i);
                }
                break;
            case CommonDefine.TournamentType.ConsolationFinal:
                for (int i = 0, type = 0; i < slots.Length; i++)
                {
                    // In the consolation final, only the winner gets the bronze counter and the
                    // loser keeps the default.
                    type = tournamentInfo.IsWin(i) ? (int)UIIngameHUDInOutro2PSlot.CounterType.Bronze : (int)UIIngameHUDInOutro2PSlot.CounterType.Default;
                    slots[i].Settings(UIIngameHUDInOutro2PSlot.Type.Outro,
                                      tournamentInfo.players[i],
                                      tournamentInfo.IsWin(i),
                                      type);
                    if (tournamentInfo.players[i].isMe == true)
                        bIsMeWon = tournamentInfo.IsWin(i);
                }
                break;
        }

        m_playAnimName = m_animNames[bIsMeWon ? (int)AnimType.OutroWon : (int)AnimType.OutroLost];
        PlayAudio(_tournamentType, bIsMeWon);
    }

    private void PlayAudio(CommonDefine.TournamentType type, bool isWon)
    {
        // Plays every clip in this type's list in order; for example, winning a SemiFinal plays
        // audioWin, audioOutro and audioVoxComSemi3rd.
        m_dictCurr = isWon ? m_dictWin : m_dictLose;
        m_currType = type;

        for (int i = 0; i < m_dictCurr[type].Count; i++)
        {
            AudioManager.Instance.PlayAudioClip(m_dictCurr[type][i]);
        }
    }
    private void StopAudio()
    {
        // If PlayAudio never ran, nothing was started, so there is nothing to stop.
        if (null == m_dictCurr) { return; }
        for (int i = 0; i < m_dictCurr[m_currType].Count; i++)
        {
            AudioManager.Instance.StopAudioClip(m_dictCurr[m_currType][i]);
        }
    }

    private void OnClickEvent(GameObject go)
    {
        if (go == btnOk)
        {
            // StopAudio runs before Out so the outro sounds end along with the panel.
            StopAudio();
            Out();
        }

    }

}
