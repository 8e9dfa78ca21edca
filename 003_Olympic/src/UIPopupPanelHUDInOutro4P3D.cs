/*
 * Shows a four-player intro or outro card for a tournament round, filling each player slot with
 * image, flag, name and rank, and choosing poses and sounds. Awake caches clip names from three
 * Animation components and builds a win and a lose sound list for each tournament type.
 * SettingsIntro and SettingsOutro pick the panel's in-animation and which object group is visible,
 * then share Settings. Player data is read from the SemiFinal tournament, while the type argument
 * only selects the outro sound list. The OK button stops whichever list PlayAudio started last,
 * then closes the panel.
 */
using UnityEngine;
using Olympic.Common;
using System.Collections.Generic;

public class UIPopupPanelHUDInOutro4P3D : UIPopupPanel
{
    /// <summary>
    /// One slot's widgets: profile carries both an Animation for the character pose and a Renderer
    /// whose texture shows the player's image, animState plays the slot's state clip, and rank is
    /// only made visible for winners on the outro.
    /// </summary>
    [System.Serializable]
    public class Player
    {
        public GameObject profile;
        public Animation animState;
        public UISprite flag;
        public UILabel rank;
        public UILabel name;
    }

	public GameObject btnOK;
    public UISprite spriteIcon;
    public UILabel labelSportName;
    public UILabel lableState;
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
    public Player[] players;
    public GameObject[] gobjIntro;
    public GameObject[] gobjOutro;

    /// <summary>
    /// Each tournament type maps to three clips, started in list order by PlayAudio: result sting,
    /// outro music, voice line.
    /// </summary>
    private Dictionary<CommonDefine.TournamentType, List<AudioClip>> m_dictWin = new Dictionary<CommonDefine.TournamentType, List<AudioClip>>();
    private Dictionary<CommonDefine.TournamentType, List<AudioClip>> m_dictLose = new Dictionary<CommonDefine.TournamentType, List<AudioClip>>();
    /// <summary>
    /// Stays null until the first outro, which is what lets StopAudio return early when only the
    /// intro has played.
    /// </summary>
    private Dictionary<CommonDefine.TournamentType, List<AudioClip>> m_dictCurr;	// 현재 재생중인 오디오
    private CommonDefine.TournamentType m_currType;		// 현재 재생중인 토너먼트 타입
    /// <summary>
    /// GetNumber supplies an offset added to a base index into m_animNames: ready poses start at 0,
    /// won poses at 4 and lost poses at 8.
    /// </summary>
    private UniqueNumber m_unumReady = new UniqueNumber(0, 4);
    private UniqueNumber m_unumWon = new UniqueNumber(0, 4);
    private UniqueNumber m_unumLose = new UniqueNumber(0, 3);
    
    /// <summary>
    /// Filled in Awake; intro names index 0 for the intro and 1 for the outro, state names index 0
    /// for intro, 1 for win and 2 for lose.
    /// </summary>
    private string[] m_animNames;
    private string[] m_animStateNames;
    private string[] m_animIntroNames;


    private void Awake()
    {
        UIEventListener.Get(btnOK).onClick += OnClickedEvent;
        // Both groups start hidden so that only the one chosen by SettingsIntro or SettingsOutro
        // appears.
        IngameUtility.SetActive(gobjIntro, false);
        IngameUtility.SetActive(gobjOutro, false);

        IngameUtility.FindAnimNames(animationObject, ref m_animIntroNames);
        // Clip names come from slot 0 alone, so every slot's animState and profile Animation must
        // expose clips under the same names in the same order.
        IngameUtility.FindAnimNames(players[0].animState, ref m_animStateNames);
        
        Animation animation = players[0].profile.GetComponent<Animation>();
        IngameUtility.FindAnimNames(animation, ref m_animNames);


        // Only these three types get lists; PlayAudio with any other type throws
        // KeyNotFoundException.
        m_dictWin.Add(CommonDefine.TournamentType.SemiFinal, new List<AudioClip>());
        m_dictWin.Add(CommonDefine.TournamentType.Final, new List<AudioClip>());
        m_dictWin.Add(CommonDefine.TournamentType.ConsolationFinal, new List<AudioClip>());

        m_dictLose.Add(CommonDefine.TournamentType.SemiFinal, new List<AudioClip>());
        m_dictLose.Add(CommonDefine.TournamentType.Final, new List<AudioClip>());
        m_dictLose.Add(CommonDefine.TournamentType.ConsolationFinal, new List<AudioClip>());


        m_dictWin[CommonDefine.TournamentType.SemiFinal].Add(audioWin);
        m_dictWin[CommonDefine.TournamentType.SemiFinal].Add(audioOutro);
        m_dictWin[CommonDefine.TournamentType.SemiFinal].Add(audioVoxComSemi3rd);

        m_dictLose[CommonDefine.TournamentType.SemiFinal].Add(audioLose);
        m_dictLose[CommonDefine.TournamentType.SemiFinal].Add(audioOutro);
        m_dictLose[CommonDefine.TournamentType.SemiFinal].Add(audioVoxLoseSemiFinal);

        m_dictWin[CommonDefine.TournamentType.ConsolationFinal].Add(audioWin);
        m_dictWin[CommonDefine.TournamentType.ConsolationFinal].Add(audioOutro);
        m_dictWin[CommonDefine.TournamentType.ConsolationFinal].Add(audioVoxWinBronze);

        m_dictLose[CommonDefine.TournamentType.ConsolationFinal].Add(audioLose);
        m_dictLose[CommonDefine.TournamentType.ConsolationFinal].Add(audioOutro);
        m_dictLose[CommonDefine.TournamentType.ConsolationFinal].Add(audioVoxComSemi3rd);

        // The Final uses the separate final outro music, and its loser hears the silver voice line
        // instead of a semifinal one.
        m_dictWin[CommonDefine.TournamentType.Final].Add(audioWin);
        m_dictWin[CommonDefine.TournamentType.Final].Add(audioOutroFinal);
        m_dictWin[CommonDefine.TournamentType.Final].Add(audioVoxWinGold);

        m_dictLose[CommonDefine.TournamentType.Final].Add(audioLose);
        m_dictLose[CommonDefine.TournamentType.Final].Add(audioOutroFinal);
        m_dictLose[CommonDefine.TournamentType.Final].Add(audioVoxWinSilver);
    }

    protected override void OnIn(bool isFirstCall)
    {
    }

    public void SettingsIntro(IngameRankingSystem rankingSystem, CommonDefine.TournamentType type)
    {
        // The intro uses the panel's first clip; SettingsOutro uses the second.
        inAnimationName = m_animIntroNames[0]; 

        IngameUtility.SetActive(gobjIntro, true);

        Settings(rankingSystem, type, true);
    }


    public void SettingsOutro(IngameRankingSystem rankingSystem, CommonDefine.TournamentType type)
    {
        inAnimationName = m_animIntroNames[1]; 

        IngameUtility.SetActive(gobjOutro, true);

        Settings(rankingSystem, type, false);
    }

    /// <summary>
    /// Loops over the widget slots, so tournament.players needs at least players.Length entries.
    /// intro chooses between ready poses and win or lose poses.
    /// </summary>
    private void Settings(IngameRankingSystem rankingSystem, CommonDefine.TournamentType type, bool intro) 
    {
        IngameRankingSystem.Tournament tournament = rankingSystem.GetTournament(CommonDefine.TournamentType.SemiFinal);

        spriteIcon.spriteName = CommonSpriteName.GetIntroHead(GameData.Instance.CurrentGame);
        labelSportName.text = GameData.Instance.CurrentSportName();
        lableState.text = rankingSystem.TournamentTypeName();
        for (int i = 0; i < players.Length; i++)
        {
            if (intro)
            {
                players[i].animState.Play(m_animStateNames[0]);
                // Each slot calls GetNumber separately, so slots can get different ready poses.
                players[i].profile.GetComponent<Animation>().Play(m_animNames[m_unumReady.GetNumber()]);
            }
            else
            {
                // State clip 1 for a winner, 2 for a loser; the same win test then picks the
                // profile pose range.
                players[i].animState.Play(m_animStateNames[IngameRnkingSystemUtility.IsWin(tournament, i) ? 1 : 2]);

                if (IngameRnkingSystemUtility.IsWin(tournament, i))
                {
                    // Won poses are indices 4 onward, lost poses 8 onward; the rank label is shown
                    // only for winners.
                    players[i].profile.GetComponent<Animation>().Play(m_animNames[4 + m_unumWon.GetNumber()]);
                    players[i].rank.gameObject.SetActive(true);
                }
                else
                {
                    players[i].profile.GetComponent<Animation>().Play(m_animNames[8 + m_unumLose.GetNumber()]);
                    players[i].rank.gameObject.SetActive(false);
                }
            }


            // Reading Renderer.material gives this renderer its own material instance, so the
            // texture change affects only this slot.
            players[i].profile.GetComponent<Renderer>().material.mainTexture = tournament.players[i].image;
            players[i].flag.spriteName = tournament.players[i].flag;
            players[i].name.text = tournament.players[i].name;
            // Rank text is written in both modes, but only the outro branch sets its visibility.
            players[i].rank.text = IngameRnkingSystemUtility.GetRank(tournament, i).ToString();
        }

        if (intro)
        {
            AudioManager.Instance.PlayAudioClip(audioIntro);
        }
        else
        {
            // The outcome of slot 0 decides the sound list; for example, if slot 0 lost a Final,
            // the lose sting, final outro music and silver voice line play.
            PlayAudio(type, IngameRnkingSystemUtility.IsWin(tournament, 0));
        }
    }

    private void PlayAudio(CommonDefine.TournamentType type, bool isWon)
    {
        // The chosen dictionary and type are stored so StopAudio can later stop exactly the clips
        // started here.
        m_dictCurr = (isWon ? m_dictWin : m_dictLose);
        m_currType = type;

        for (int i = 0; i < m_dictCurr[type].Count; ++i)
        {
            AudioManager.Instance.PlayAudioClip(m_dictCurr[type][i]);
        }
    }

    private void StopAudio()
    {
        if (m_dictCurr == null)
            return;

        for (int i = 0; i < m_dictCurr[m_currType].Count; ++i)
        {
            AudioManager.Instance.StopAudioClip(m_dictCurr[m_currType][i]);
        }
    }

	/// <summary>
	/// Only btnOK is subscribed in Awake; the check keeps any other sender from closing the panel.
	/// </summary>
	private void OnClickedEvent(GameObject go)
    {
        if (go == btnOK)
        {
            StopAudio();
            Out();
        }
	}
}
