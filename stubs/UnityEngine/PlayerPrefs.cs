// Stands in for Unity's PlayerPrefs: a file "prefs.txt" in persistentDataPath, written on Save and on quit.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                // The cache is dropped and the file read again whenever persistentDataPath
                // changes, which loses unsaved values; Unity's PlayerPrefs are not stored under
                // that path.
                if (values == null || loadedFrom != file)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = file;
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                values[parts[1]] = parts[0] == "f"
                                    ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture)
                                    : int.Parse(parts[2], CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is float ? "f" : "i";
                lines.Add(kind + "\t" + pair.Key + "\t" + ((System.IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reset()
        {
            values = null;
            loadedFrom = null;
        }
    }
}
