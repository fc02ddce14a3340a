// Stand-in for the Unity 4 engine (UnityEngine): PlayerPrefs, kept in a JSON file in the data folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

/// <summary>Saved keys: one dictionary of strings in persistentDataPath/PlayerPrefs.json, written on every change.</summary>
public static class PlayerPrefs
{
    static Dictionary<string, string> keys;
    static string folder;

    static Dictionary<string, string> Keys
    {
        get
        {
            string dir = Application.persistentDataPath;
            if (dir != folder)
            {
                string file = Path.Combine(dir, "PlayerPrefs.json");
                keys = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new();
                folder = dir;
            }
            return keys;
        }
    }

    static string Get(string key) => Keys.TryGetValue(key, out string s) ? s : null;

    static void Set(string key, string value)
    {
        // Unity keeps changes in memory until Save or quit; here every set rewrites the file at
        // once, so nothing is lost if the process ends.
        Keys[key] = value;
        Save();
    }

    public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key), CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
    public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
    public static void SetString(string key, string value) => Set(key, value);

    public static void DeleteAll()
    {
        Keys.Clear();
        Save();
    }

    public static void Save()
    {
        string json = JsonSerializer.Serialize(Keys);
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), json);
    }
}
