// Plain stand-in of the Unity engine: PlayerPrefs, typed values kept in a file the host chooses.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>File lines: type letter (i/f/s), tab, key, tab, value (tab, newline and backslash escaped).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static string path;
        static bool dirty;

        /// <summary>Setting it loads that file (or starts empty when it does not exist).</summary>
        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                // Changing FilePath drops any values that Save has not written; Unity has no such
                // switch and loads its own storage by itself.
                values.Clear();
                dirty = false;
                if (value == null || !File.Exists(value)) return;
                foreach (string line in File.ReadAllLines(value))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string v = Unescape(p[2]);
                    values[Unescape(p[1])] = p[0] == "i" ? int.Parse(v, Inv) : p[0] == "f" ? float.Parse(v, Inv) : (object)v;
                }
            }
        }

        public static void Save()
        {
            // With no FilePath nothing is ever written, unlike Unity, which always has a
            // per-platform store.
            if (!dirty || path == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string v = kv.Value is float f ? f.ToString("R", Inv) : string.Format(Inv, "{0}", kv.Value);
                sb.Append(kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's').Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString());
            dirty = false;
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => values.ContainsKey(key);
        static void Set(string key, object value) { values[key] = value; dirty = true; }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
