/*
 * Starts the menu scene under controlled setup and checks where UIManager lands. Host.Start
 * together with PlayerLoop.Frames and Seconds advances frames and time by hand, while StartMenu is
 * used where only the settled main menu matters. Setup such as PlayerPrefs, the performance level,
 * the process time zone or GameManger.CurrentStateStr is written before start so the scene reads
 * it when it loads.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu scene's manager: start-up and its backdrop, Back routes, finished upgrades and paid packages.
/// </summary>
public class MenuSceneTests : GameTest
{
    [Fact]
    public void StartsOnTheLoadingScreenThenTheMainMenuWithItsMusic()
    {
        Host.Start();
        PlayerLoop.Frames(1);
        Assert.Equal("UILoading", Manager.currStateName);

        PlayerLoop.Seconds(3);
        Assert.Equal("UIMainMenu", Manager.currStateName);
        Assert.NotNull(Find("UIOjectManager/UIMainMenu"));
        Assert.Equal(AudioManager.MenuMusic, SingletonDontDestoryUnity<AudioManager>.Instance.currentMusic);
    }

    [Theory]
    [InlineData(12, "Montana", false, 2, "MontanaDay")]
    [InlineData(23, "Montana", false, 2, "MontanaNight")]
    [InlineData(12, "Alaska", true, 1, "AlaskaDay")]
    [InlineData(12, "Alaska", false, 2, "MontanaDay")]
    [InlineData(23, "Alaska", false, 2, "MontanaNight")]
    [InlineData(12, "Montana", false, 0, null)]
    public void LoadsTheRegionsDayOrNightBackdropOrTheFirstRegionsOrNone(int hour, string region, bool downloaded, int level, string backdrop)
    {
        // Level 0 loads no backdrop. Level 1 with the Alaska file present loads AlaskaDay. Level 2
        // without the file makes Alaska fall back to the Montana backdrop.
        PlayerPrefs.SetString("CurrentRegion", region);
        if (downloaded)
        {
            // Writing a file named after the backdrop into persistentDataPath marks that region as
            // downloaded.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, backdrop), "");
        }
        Singleton<PerformanceManager>.Instance.currentLevel = (PerformanceManager.PerformanceLevel)level;
        string tz = Environment.GetEnvironmentVariable("TZ");
        // Finds the UTC offset that makes local time read the wanted hour, folded into the range
        // -11 to 12. For example, hour 23 at 10 UTC gives 13, which becomes -11.
        int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
        offset = offset > 12 ? offset - 24 : offset;
        // Etc/GMT names use the inverted sign, so an offset of -11 becomes Etc/GMT+11, which is
        // UTC-11, and local time reads 23.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
        // Clearing the cached zone data makes local time pick up the new TZ. The finally block
        // restores the variable and clears the cache again so other tests see the real zone.
        TimeZoneInfo.ClearCachedData();
        try
        {
            StartMenu();
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }

        Assert.Equal(backdrop == null ? new string[0] : new[] { backdrop }, PlayerLoop.AdditiveLevels);
        Assert.Equal("UIMainMenu", Manager.currStateName);
    }

    [Theory]
    [InlineData("UIStore", "key Escape", "UIChosseWeapon")]
    [InlineData("UIMainMission", "click ui_top_menu_back_button_bk", "UIMainMenu")]
    public void BackFromAScreenTheGameStartedOnTakesItsFixedRoute(string screen, string back, string expected)
    {
        // Setting the start state makes the menu open straight on that screen. It then has no
        // screen it came from, so Back must take its fixed route.
        SingletonDontDestoryUnity<GameManger>.Instance.CurrentStateStr = screen;
        StartMenu();
        Assert.Equal(screen, Manager.currStateName);

        Run(back, "wait 1");
        Assert.Equal(expected, Manager.currStateName);
    }

    [Fact]
    public void BackOnTheMainMenuAsksToQuitNoStaysYesQuits()
    {
        StartMenu();
        Run("key Escape", "click no");
        Assert.Null(Find("UICloseDialog"));
        Assert.Equal("UIMainMenu", Manager.currStateName);

        Run("key Escape");
        Assert.Equal("Quit the game?", Text("UICloseDialog/title"));
        Assert.False(Host.Run("click yes"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FinishedUpgradeWaitsForTheOpenDialogThenYesRaisesItsLevel()
    {
        // The saved upgrade names Rifle01 and carries a Unix time one minute in the past, so the
        // upgrade is already finished when the scene starts.
        PlayerPrefs.SetString("ImportUpdate", "Rifle01,1," + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60));
        Host.Start();
        PlayerLoop.Seconds(1.2f);
        // While the quit dialog is open, the finished-upgrade notice waits. It appears only after
        // a second Escape closes that dialog.
        Run("key Escape", "wait 3");
        Assert.NotNull(Find("UICloseDialog"));
        Assert.Null(Find("ImportArrives"));

        Run("key Escape", "wait 1");
        Assert.NotNull(Find("ImportArrives"));

        Run("click yes", "wait 3");
        Assert.Null(Find("ImportArrives"));
        long state = PlayerDataManager.GetWeaponState("Rifle01");
        Assert.Equal(1, PlayerDataManager.GetUpgrade(state, 1));
        Assert.Equal(65537, state);
        Assert.Equal("", PlayerPrefs.GetString("ImportUpdate"));
    }

    [Fact]
    public void PaidPackageOpensItsDialog()
    {
        StartMenu();
        // Calls the purchase-success entry directly. One frame is advanced so the dialog exists
        // before it is checked.
        SingletonDontDestoryUnity<GameManger>.Instance.PurchaseSuccess("starter_pack");
        PlayerLoop.Frames(1);

        Assert.NotNull(Find("BuyItemObject"));
        Assert.Equal("starter_pack", Text("BuyItemObject/label"));
    }
}
