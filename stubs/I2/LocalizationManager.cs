// Stand-in for I2 Localization (runtime): terms looked up in a CSV text resource, current language kept in PlayerPrefs.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string LanguagePrefKey = "I2 Language";
        private const string SourceResource = "Localization";

        private static List<string> languages;
        private static Dictionary<string, string[]> terms;
        internal static readonly List<Localize> liveComponents = new List<Localize>();

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return PlayerPrefs.GetString(LanguagePrefKey, languages.Count > 0 ? languages[0] : "English");
            }
            set
            {
                // This stub stores any non-empty name, even one missing from the CSV header, and
                // lookups in that language then give back the term itself; I2 instead accepts only
                // a language its sources support.
                if (string.IsNullOrEmpty(value) || value == CurrentLanguage)
                {
                    return;
                }
                PlayerPrefs.SetString(LanguagePrefKey, value);
                PlayerPrefs.Save();
                foreach (Localize l in liveComponents.ToArray())
                {
                    l.OnLocalize();
                }
            }
        }

        public static bool IsRight2Left
        {
            get
            {
                string lang = CurrentLanguage;
                return lang == "Arabic" || lang == "Hebrew" || lang == "Persian";
            }
        }

        /// <summary>
        /// This stub ignores FixForRTL, maxLineLengthForRTL and ignoreRTLnumbers and returns the
        /// stored text as is, unlike I2, which reshapes right-to-left translations when FixForRTL
        /// is set.
        /// </summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            if (string.IsNullOrEmpty(Term))
            {
                return Term;
            }
            Load();
            string[] row;
            int column = languages.IndexOf(CurrentLanguage);
            if (column >= 0 && terms.TryGetValue(Term, out row) && column < row.Length && row[column].Length > 0)
            {
                return row[column];
            }
            return Term;
        }

        public static string Localize(string Term)
        {
            return GetTermTranslation(Term);
        }

        // The source is a CSV: a header "Key,Language1,Language2..." then one row per term.
        private static void Load()
        {
            if (terms != null)
            {
                return;
            }
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            TextAsset asset = Resources.Load<TextAsset>(SourceResource);
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                return;
            }
            List<List<string>> rows = ParseCsv(asset.text);
            if (rows.Count == 0)
            {
                return;
            }
            languages.AddRange(rows[0].GetRange(1, rows[0].Count - 1));
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > 1 && rows[i][0].Length > 0)
                {
                    terms[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1).ToArray();
                }
            }
        }

        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(cell.ToString());
                    cell.Clear();
                }
                else if (c == '\n')
                {
                    row.Add(cell.ToString().TrimEnd('\r'));
                    cell.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                {
                    cell.Append(c);
                }
            }
            if (cell.Length > 0 || row.Count > 0)
            {
                row.Add(cell.ToString().TrimEnd('\r'));
                rows.Add(row);
            }
            return rows;
        }
    }
}
