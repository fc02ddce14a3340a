// Stand-in for the Unity 4 engine (UnityEngine): Application (scenes, data folder), RuntimePlatform, Debug.
using System;
using System.IO;

namespace UnityEngine;

/// <summary>Platforms that the game checks for.</summary>
public enum RuntimePlatform
{
    WindowsPlayer, Android
}

/// <summary>The running application: platform, scenes and the player's data folder.</summary>
public static class Application
{
    static int loads;

    /// Not Unity API: set by the host; places the scene's root object for a level name.
    public static Action<string> levelLoader;

    public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;

    public static string loadedLevelName { get; internal set; } = "";

    /// Not Unity API: true once Quit is called; the host then stops.
    public static bool hasQuit { get; internal set; }

    public static void Quit() => hasQuit = true;

    /// The folder that GAME_DATA_PATH names, else PlayerData under the working directory.
    public static string persistentDataPath
    {
        get
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            dir = string.IsNullOrEmpty(dir) ? Path.Combine(Environment.CurrentDirectory, "PlayerData") : dir;
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// Destroys the roots not kept, hands the name to levelLoader, then sends OnLevelWasLoaded.
    public static void LoadLevel(string name)
    {
        int load = ++loads;
        foreach (GameObject go in PlayerLoop.Objects)
        {
            if (!go.keep && go.transform.parent == null)
            {
                Object.Destroy(go);
            }
        }
        loadedLevelName = name;
        levelLoader?.Invoke(name);
        foreach (GameObject go in PlayerLoop.Objects)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (loads != load)
                {
                    return;
                }
                if (c)
                {
                    Messages.Send(c, "OnLevelWasLoaded", 0);
                }
            }
        }
    }

    /// Only records the name; the operation is done at the end of the next frame.
    public static AsyncOperation LoadLevelAdditiveAsync(string name)
    {
        PlayerLoop.AdditiveLevels.Add(name);
        Debug.Log("Loaded additive level " + name);
        AsyncOperation op = new AsyncOperation { doneFrame = Time.frameCount + 1 };
        PlayerLoop.operations.Add(op);
        return op;
    }
}

/// <summary>Log lines, printed to standard output.</summary>
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
}
