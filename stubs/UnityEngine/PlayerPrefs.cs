// Stand-in for UnityEngine's PlayerPrefs: string/int keys kept in the file EngineHost.PlayerPrefsPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One "key<TAB>value" a line; tabs, newlines and backslashes are escaped.
        static Dictionary<string, string> Read()
        {
            var d = new Dictionary<string, string>();
            if (!File.Exists(EngineHost.PlayerPrefsPath)) return d;
            foreach (var line in File.ReadAllLines(EngineHost.PlayerPrefsPath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) d[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
            return d;
        }
        static void Write(Dictionary<string, string> d) =>
            File.WriteAllLines(EngineHost.PlayerPrefsPath, d.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";
        public static int GetInt(string key) => Read().TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : 0;
        /// <summary>
        /// Writes the file at once on every set, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { var d = Read(); d[key] = value ?? ""; Write(d); }
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }
}
