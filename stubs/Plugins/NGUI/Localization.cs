// Stand-in for NGUI (not the real library): NGUI's Localization. In this project its texts come from the
// same terms as I2 Localization, so the lookups are handed on to I2.Loc.LocalizationManager. Get(string,
// int) and Get(string, object[]) are this project's additions: the text used as a format string.
public static class Localization
{
    public static string Get(string key)
    {
        return I2.Loc.LocalizationManager.GetTermTranslation(key);
    }

    public static string Get(string key, int value)
    {
        return I2.Loc.LocalizationManager.GetTermTranslationArgs(key, value);
    }

    public static string Get(string key, object[] args)
    {
        return I2.Loc.LocalizationManager.GetTermTranslationArgs(key, args);
    }
}
