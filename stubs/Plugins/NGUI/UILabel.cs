// Stand-in for NGUI (not the real library): UILabel, a text widget. Besides NGUI's members it has this
// project's two additions, the static _isRuntime flag and SetCurrentLabelLanguage, which records the
// language labels are shown in. There are no fonts here to measure text with.
using UnityEngine;

public class UILabel : UIWidget
{
    /// <summary>Set once the game runs (Title.Awake), as opposed to editing.</summary>
    public static bool _isRuntime;

    private static CommonDefine.LanguageType s_currentLabelLanguage = CommonDefine.LanguageType.English;

    [SerializeField] private string mText = string.Empty;

    public static CommonDefine.LanguageType currentLabelLanguage
    {
        get { return s_currentLabelLanguage; }
    }

    public static void SetCurrentLabelLanguage(CommonDefine.LanguageType language)
    {
        s_currentLabelLanguage = language;
    }

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    /// <summary>
    /// NGUI sizes the label to its printed text. Without font metrics the size stays as it is.
    /// </summary>
    public void AssumeNaturalSize()
    {
    }
}
