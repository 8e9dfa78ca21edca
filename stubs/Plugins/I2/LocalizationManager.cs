// Stand-in for I2 Localization (not the real library): LocalizationManager and LanguageSource, the parts
// the game uses (its enums are in 003_Olympic/src/I2/Loc/I2.Loc.cs). Sources register themselves while
// enabled; a term is looked up in the current language of the first source that has it. A term no source
// translates comes back as the term key itself.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static readonly List<LanguageSource> s_sources = new List<LanguageSource>();
        private static string s_currentLanguage = "English";

        public static List<LanguageSource> Sources
        {
            get { return s_sources; }
        }

        public static string CurrentLanguage
        {
            get { return s_currentLanguage; }
            set { s_currentLanguage = value; }
        }

        public static string GetTermTranslation(string term)
        {
            if (string.IsNullOrEmpty(term))
            {
                return term;
            }

            for (int i = 0; i < s_sources.Count; i++)
            {
                string translation;
                if (s_sources[i] != null && s_sources[i].TryGetTranslation(term, s_currentLanguage, out translation))
                {
                    return translation;
                }
            }
            return term;
        }

        /// <summary>
        /// The project's extension: the translation used as a format string for args ({0}, {1}, ...).
        /// A translation that is not a valid format string comes back unformatted.
        /// </summary>
        public static string GetTermTranslationArgs(string term, params object[] args)
        {
            string translation = GetTermTranslation(term);
            if (translation == null || args == null || args.Length == 0)
            {
                return translation;
            }

            try
            {
                return string.Format(translation, args);
            }
            catch (System.FormatException)
            {
                return translation;
            }
        }
    }
}
