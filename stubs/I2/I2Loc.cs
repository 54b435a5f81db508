// Stand-in for I2 Localization's I2.Loc namespace (no engine here): terms answer themselves.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            return term;
        }
    }

    public static class LocalizationManager
    {
        private static readonly List<string> s_languages = new List<string> { "English", "French", "Italian", "German", "Spanish" };

        public static string CurrentLanguage { get; set; } = "English";

        public static List<string> GetAllLanguages(bool skipDisabled = true)
        {
            return new List<string>(s_languages);
        }
    }

    public class Localize : MonoBehaviour
    {
        /// <summary>Shows the term's translation (the term itself) on the text beside it.</summary>
        public void SetTerm(string primary)
        {
            TMPro.TMP_Text tmp = GetComponent<TMPro.TMP_Text>();
            if (tmp != null)
            {
                tmp.text = ScriptLocalization.Get(primary);
            }
            UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
            if (text != null)
            {
                text.text = ScriptLocalization.Get(primary);
            }
        }
    }
}
