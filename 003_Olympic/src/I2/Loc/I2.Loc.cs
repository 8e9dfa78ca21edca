/*
 * Localization enums: auto-translation bit flags, spreadsheet update modes and term asset types.
 */
using System;

namespace I2.Loc
{
[Flags]
public enum TranslationFlag : byte
{
    AutoTranslated_Normal  = 1 << 0,
    AutoTranslated_Touch   = 1 << 1,
    /// <summary>
    /// 0xFF sets all eight bits, covering Normal (1) and Touch (2).
    /// </summary>
    AutoTranslated_All     = 0xFF,
}

public enum eSpreadsheetUpdateMode
{
	None,
	Replace,
	Merge, 
	AddNewTerms,
}

public enum eTermType
{
    Text,
    Font,
    Texture,
    AudioClip,
    GameObject,
    Sprite,
    Material,
    UIAtlas,
    UIFont,
    Object,			// Common to all assets
};
}
