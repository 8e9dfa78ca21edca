// Stand-in for I2 Localization (not the real library): LocalizationManager and LanguageSource, the parts
// the game uses (its enums are in 003_Olympic/src/I2/Loc/I2.Loc.cs). Sources register themselves while
// enabled; a term is looked up in the current language of the first source that has it, then in the
// global source, the Resources text asset I2Languages (a table: a header "Key,<language>,..." and a row a
// term). A term no source translates comes back as the term key itself.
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
            string[] row;
            if (GlobalSource().TryGetValue(term, out row))
            {
                int column = System.Array.IndexOf(s_globalLanguages, s_currentLanguage);
                if (column > 0 && column < row.Length && row[column].Length > 0)
                {
                    return row[column];
                }
            }
            return term;
        }

        private static string[] s_globalLanguages;
        private static Dictionary<string, string[]> s_globalTerms;

        private static Dictionary<string, string[]> GlobalSource()
        {
            if (s_globalTerms == null)
            {
                s_globalTerms = new Dictionary<string, string[]>();
                UnityEngine.TextAsset table = UnityEngine.Resources.Load<UnityEngine.TextAsset>("I2Languages");
                string[] lines = table != null ? table.text.Split('\n') : new string[0];
                s_globalLanguages = lines.Length > 0 ? lines[0].Trim().Split(',') : new string[0];
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] row = lines[i].Trim().Split(',');
                    if (row[0].Length > 0)
                    {
                        s_globalTerms[row[0]] = row;
                    }
                }
            }
            return s_globalTerms;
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
