using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Texts shown to the player, looked up by key in the language table Tables/multilang.txt
    /// (one "key&lt;TAB&gt;text" pair a line). Most keys are the source text itself; a key with no
    /// entry is shown as it is.
    /// </summary>
    public static class MultiLang
    {
        public static string TablePath = "Tables/multilang";

        private static Dictionary<string, string> s_texts = null;

        public static string GetText(string key)
        {
            if (null == s_texts)
            {
                Load();
            }
            string text;
            if (key != null && s_texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        public static string GetTextF(string key, params object[] args)
        {
            return string.Format(GetText(key), args);
        }

        public static void Reload()
        {
            s_texts = null;
        }

        private static void Load()
        {
            s_texts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load(TablePath, typeof(TextAsset)) as TextAsset;
            if (null == asset)
            {
                return;
            }
            foreach (string line in asset.text.Split('\n'))
            {
                string row = line.TrimEnd('\r');
                int tab = row.IndexOf('\t');
                if (tab <= 0)
                {
                    continue;
                }
                s_texts[row.Substring(0, tab)] = row.Substring(tab + 1).Replace("\\n", "\n");
            }
        }
    }
}
