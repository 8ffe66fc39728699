// Stand-in for Unity's PlayerPrefs: kept in a file, written through on every change. The file is
// named by the environment variable PLAYERPREFS_FILE, else it lies in the user's local data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        /// <summary>Read from the file on first use; the file named then is kept for the run.</summary>
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin", "playerprefs.txt");
                    values = new Dictionary<string, string>();
                    loadedFrom = path;
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
            File.WriteAllLines(loadedFrom, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        /// <summary>
        /// Ints and strings are stored under different prefixes, so SetInt and SetString with one
        /// key keep two separate values here, whereas Unity holds one value per key.
        /// </summary>
        public static void SetInt(string key, int value) { Set("i:" + key, value.ToString()); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue("i:" + key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetString(string key, string value) { Set("s:" + key, value ?? ""); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue("s:" + key, out string v) ? v : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
