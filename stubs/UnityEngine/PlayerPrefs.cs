// A stand-in for Unity, written from the game's calls: settings kept between runs, in the file
// playerprefs.txt under Application.persistentDataPath ("type key value", one a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(Application.persistentDataPath) || !File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] p = line.Split(new[] { ' ' }, 3);
                if (p.Length < 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        static void Write()
        {
            if (string.IsNullOrEmpty(Application.persistentDataPath)) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(type + " " + Escape(kv.Key) + " " + Escape(v));
            }
            File.WriteAllLines(FilePath, lines.ToArray(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace(" ", "\\s").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 's' ? ' ' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        static T Get<T>(string key, T defaultValue)
        {
            if (values == null) Load();
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }
        static void Set(string key, object value)
        {
            if (values == null) Load();
            values[key] = value;
            // Each set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            Write();
        }

        public static bool HasKey(string key)
        {
            if (values == null) Load();
            return values.ContainsKey(key);
        }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            // DeleteAll is written out at once here; Unity writes it at the next save.
            Write();
        }
    }
}
