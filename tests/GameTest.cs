using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test over: a new engine, no saved player data, the app store unpaid, the asset
/// server's default address and a device of performance level2.
/// </summary>
public abstract class GameTest
{
    private static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    private static readonly string DefaultServerUrl = DownLoadManager.ServerUrl;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        PlayerLoop.Reset();
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
        PlayerPrefs.DeleteAll();
        AppStore.Pays = false;
        DownLoadManager.ServerUrl = DefaultServerUrl;
        Singleton<PerformanceManager>.Instance.currentLevel = PerformanceManager.PerformanceLevel.level2;
    }

    /// <summary>
    /// Starts the host in the menu scene and waits until the main menu is up.
    /// </summary>
    protected static void StartMenu()
    {
        Host.Start();
        PlayerLoop.Seconds(3);
    }

    /// <summary>
    /// Runs host commands, one a string.
    /// </summary>
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    protected static Dorvotra.UI.UIManager Manager
    {
        get { return SingletonUnity<Dorvotra.UI.UIManager>.Instance; }
    }

    /// <summary>
    /// The newest active object whose path from its root ends with that path ("parent/child").
    /// </summary>
    protected static GameObject Find(string path)
    {
        return PlayerLoop.Objects.LastOrDefault(o => o.activeInHierarchy && ("/" + PathOf(o.transform)).EndsWith("/" + path));
    }

    private static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    protected static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }
}
