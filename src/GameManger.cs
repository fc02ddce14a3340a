/*
 * Holds state that survives scene loads: the menu state name, its parameters, the LevelManager,
 * the Player and the game state. It times each scene from Awake or the latest load, passes an
 * Empty-scene load on to NextScenceName, turns app-store results into coins or a package event,
 * and writes analytics as log lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kept across scenes: the menu state to open, the level and the player, purchases through the app
/// store, scene changes and the analytics lines.
/// </summary>
public class GameManger : SingletonDontDestoryUnity<GameManger>
{
    public enum GameState
    {
        None,
        Playing,
    }

    public const string MainScenceName = "MainMenu";
    public const string EmptyScenceName = "Empty";

    public const string FlurrryLevelTitle = "level";
    public const string FlurrryWeaponStoreTitle = "weapon_store";
    public const string FlurryWeaponStoreEnter = "enter";
    public const string FlurryBuyJumpEvent = "buy_jump";
    public const string FlurryLotteryEvent = "lottery";
    public const string FlurryLotteryJoin = "join";
    public const string FlurryEnergyEvents = "energy";
    public const string FlurryEnergyEmptyTips = "empty_tips";

    /// <summary>
    /// Seconds the menu's loading screen stays up at least, from the scene's start.
    /// </summary>
    private const float MinLoadingTime = 1f;

    public string CurrentStateStr = "UIMainMenu";
    public List<object> parameterList;
    public LevelManager MyLevelManager = new LevelManager();
    public Player Player;
    /// <summary>
    /// Read only when the Empty scene finishes loading, so it must be set before Empty is loaded.
    /// </summary>
    public string NextScenceName;
    public GameState gameState = GameState.None;
    public bool isFakeLoading = false;
    public int featureView = -1;

    public event Action<string> onPurcasePackageSuccess;

    private float levelStartTime;

    protected override void Awake()
    {
        base.Awake();
        levelStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// The Empty scene only hands on to NextScenceName.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        // Resetting the clock on every scene load makes WaitTime count from the latest scene's
        // start.
        levelStartTime = Time.realtimeSinceStartup;
        if (Application.loadedLevelName == EmptyScenceName)
        {
            Application.LoadLevel(NextScenceName);
        }
    }

    public static bool isMainScence()
    {
        return Application.loadedLevelName == MainScenceName;
    }

    public void HideFakeLoading()
    {
        isFakeLoading = false;
    }

    public float WaitTime()
    {
        // For example, 0.4 s after the scene starts this gives 1 - 0.4 = 0.6 s left; after one
        // second the result is negative, meaning no wait remains.
        return MinLoadingTime - (Time.realtimeSinceStartup - levelStartTime);
    }

    public void Purchase(int index)
    {
        // The same index also picks the coin amount from MoneyCoinsItems in PurchaseSuccess, so
        // the two arrays must line up.
        AppStore.Buy(PlayerDataManager.IapItem[index], PurchaseSuccess, PurchaseFailed);
    }

    /// <summary>
    /// The app store's answer for a paid item: a coin pack's coins, or a package of the package table.
    /// </summary>
    public void PurchaseSuccess(string item)
    {
        // An item listed in IapItem is a coin pack. Any other item counts as a package only when
        // the event has a subscriber and the package table names it. Otherwise no reward is given,
        // but the analytics line is still written.
        int index = Array.IndexOf(PlayerDataManager.IapItem, item);
        if (index >= 0)
        {
            PlayerDataManager.AddCoinsOne(PlayerDataManager.MoneyCoinsItems[index]);
        }
        else if (onPurcasePackageSuccess != null && DataManager.GetPackageDataList().Exists(p => p.packageName == item))
        {
            onPurcasePackageSuccess(item);
        }
        FlurrySend("purchase", "success", item);
    }

    private void PurchaseFailed(string item)
    {
        SingletonUnity<Dorvotra.UI.UIManager>.Instance.Toast("Purchase not completed", 2f);
    }

    public void TestPurcase(string item)
    {
        Debug.Log("TestPurcase " + item);
    }

    public void showFeatureView(int id)
    {
        featureView = id;
    }

    public void DisableFeatureView()
    {
        featureView = -1;
    }

    public void FlurrySend(string title, string key, string value)
    {
        Debug.Log("Flurry " + title + ": " + key + " = " + value);
    }

    public void CreaterPlayer(string tableName)
    {
        // Each call makes a new Player object and replaces the reference; any earlier one is not
        // removed here.
        Player = new GameObject("Player").AddComponent<Player>();
        Player.CreateWeapon(DataManager.GetWeaponTableData(tableName).CurrentData);
    }

    public void ExitGamein()
    {
        gameState = GameState.None;
        // isFakeLoading stays true from here until HideFakeLoading clears it.
        isFakeLoading = true;
        Application.LoadLevel(MainScenceName);
    }

    public void SetGameStateNone()
    {
        gameState = GameState.None;
    }

    public void UnloadResources()
    {
        GC.Collect();
    }
}
