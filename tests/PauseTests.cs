/*
 * Each test starts the host, loads a level scene with the scene command and opens the pause screen
 * through the HUD's UIPause button. StartLevel keeps the HUD object so a retry can be checked for
 * a fresh one. The assertions cover UIManager's state, Time.timeScale, GameManger.featureView, the
 * player's energy and gameAllTimes, and the scene loads recorded through Application.levelLoader.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A level's pause screen: pause and resume, retry with and without energy, and exit to the menu.
/// </summary>
public class PauseTests : GameTest
{
    private static GameObject StartLevel(string scene)
    {
        Host.Start();
        Run("scene " + scene);
        GameObject hud = Find("UIOjectManager/GameIn");
        Run("click UIPause");
        return hud;
    }

    [Theory]
    [InlineData("Level01", "key Escape", "Hunt 3 Deer", "0/3", "-1")]
    [InlineData("Level02", "click ResumeButton_bk", "Hunt 1 Bear", "0/1", null)]
    [InlineData("Level02", "click ui_top_menu_back_button_bk", "Hunt 1 Bear", "0/1", null)]
    public void PauseShowsTheLevelAndStopsTimeUntilResumedOnce(string scene, string resume, string target, string done, string cost)
    {
        StartLevel(scene);
        Assert.Equal("UIPause", Manager.currStateName);
        Assert.Equal(target, Text("UIPause/target"));
        Assert.Equal(done, Text("UIPause/done"));
        // Level01 shows an energy cost of -1. Level02 has no cost label, so the lookup yields
        // null.
        Assert.Equal(cost, Find("UIPause/energy/cost")?.GetComponent<UILabel>().text);
        // Paused time is checked against a small bound rather than exactly zero.
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(0, SingletonDontDestoryUnity<GameManger>.Instance.featureView);

        Run(resume);
        Assert.Equal("GameIn", Manager.currStateName);
        Assert.NotNull(Find("UIOjectManager/GameIn"));
        Assert.Null(Find("UIOjectManager/UIPause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1, SingletonDontDestoryUnity<GameManger>.Instance.featureView);
    }

    [Fact]
    public void RetryWithEnergyTakesTheCostAndLoadsTheLevelAgainThroughTheEmptyScene()
    {
        GameObject hud = StartLevel("Level01");
        List<string> loaded = new List<string>();
        // Records the name of every scene loaded from here on, in order.
        Application.levelLoader += loaded.Add;

        Run("click RetryButton_bk");
        Assert.Equal(4, PlayerDataManager.GetPlayerEnergy());
        // A retry loads the empty scene first and then the level again, and the HUD found
        // afterwards is a new object.
        Assert.Equal(new[] { GameManger.EmptyScenceName, "Level01" }, loaded);
        Assert.Equal("Level01", Application.loadedLevelName);
        Assert.Equal("GameIn", Manager.currStateName);
        GameObject newHud = Find("UIOjectManager/GameIn");
        Assert.NotNull(newHud);
        Assert.NotSame(hud, newHud);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerDataManager.gameAllTimes);
    }

    [Fact]
    public void RetryWithoutEnergyOpensTheHuntingPassDialogAndLoadsNothing()
    {
        PlayerPrefs.SetInt("Energy", 0);
        StartLevel("Level01");
        GameObject pause = Find("UIOjectManager/UIPause");

        Run("click RetryButton_bk");
        Assert.NotNull(Find("UIOjectManager/HuntingPassDialog"));
        // The pause screen is the same object, so it is not rebuilt when the energy dialog opens
        // over it.
        Assert.Same(pause, Find("UIOjectManager/UIPause"));
        Assert.Equal("UIPause", Manager.currStateName);
        Assert.Equal(0, PlayerDataManager.GetPlayerEnergy());
        Assert.Equal(0, PlayerDataManager.gameAllTimes);
    }

    [Fact]
    public void ExitCountsTheGameAndReachesTheMenuSceneWithTimeRunning()
    {
        StartLevel("Level01");

        Run("click ExitButton_bk");
        Assert.Equal(GameManger.MainScenceName, Application.loadedLevelName);
        Assert.IsType<UIMainMenuManager>(Manager);
        Assert.Equal(1, PlayerDataManager.gameAllTimes);
        Assert.Equal(1f, Time.timeScale);
    }
}
