// Stand-in for the Unity engine: PlayerPrefs, kept in prefs.json in EngineHost.DataPath and written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps int and string values in a JSON file that is rewritten on every Set and DeleteAll,
    /// whereas Unity writes to disk only on Save or on quit.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }
        static Store sLoaded;
        static Store sStore { get { if (sLoaded == null) Load(); return sLoaded; } set { sLoaded = value; } }
        static string FilePath { get { return Path.Combine(EngineHost.DataPath, "prefs.json"); } }

        internal static void Load()
        {
            sStore = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(sStore, new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Remove(string key) { sStore.Int.Remove(key); sStore.String.Remove(key); }
        public static int GetInt(string key) { int v; return sStore.Int.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { Remove(key); sStore.Int[key] = value; Save(); }
        public static string GetString(string key) { string v; return sStore.String.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { Remove(key); sStore.String[key] = value ?? ""; Save(); }
        public static bool HasKey(string key) { return sStore.Int.ContainsKey(key) || sStore.String.ContainsKey(key); }
        public static void DeleteAll() { sStore = new Store(); Save(); }
    }
}
