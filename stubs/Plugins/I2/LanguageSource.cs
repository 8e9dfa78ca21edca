// Stand-in for I2 Localization (not the real library): LanguageSource, a component holding terms and their
// translations; it registers with LocalizationManager while enabled.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// A set of terms, each with one translation per language, as a scene or prefab would hold it.
    /// </summary>
    public class LanguageSource : MonoBehaviour
    {
        [System.Serializable]
        public class TermData
        {
            public string Term;
            // One entry per language, in the order of mLanguages.
            public string[] Languages;
        }

        public List<string> mLanguages = new List<string>();
        public List<TermData> mTerms = new List<TermData>();

        void OnEnable()
        {
            if (!LocalizationManager.Sources.Contains(this))
            {
                LocalizationManager.Sources.Add(this);
            }
        }

        void OnDisable()
        {
            LocalizationManager.Sources.Remove(this);
        }

        public bool TryGetTranslation(string term, string language, out string translation)
        {
            translation = null;
            int languageIndex = mLanguages.IndexOf(language);
            if (languageIndex < 0)
            {
                return false;
            }

            for (int i = 0; i < mTerms.Count; i++)
            {
                TermData data = mTerms[i];
                if (data != null && data.Term == term && data.Languages != null && languageIndex < data.Languages.Length
                    && !string.IsNullOrEmpty(data.Languages[languageIndex]))
                {
                    translation = data.Languages[languageIndex];
                    return true;
                }
            }
            return false;
        }
    }
}
