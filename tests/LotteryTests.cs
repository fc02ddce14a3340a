/*
 * Drives the prize wheel with scripted input: Run feeds click, wait and key commands, and the
 * tests compare snapshots of the player's balances from Counts taken before and after a spin. The
 * paid-spin tests write today's date to FreeTimesDay, set FreeTimes to 0 and set a chosen CoinsTwo
 * balance before StartMenu, so the screen opens with no free spin left. The other two tests start
 * from whatever free spins StartMenu leaves.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The prize wheel: a free spin to its reward, a paid spin, one short of gold, and the saved free spins.
/// </summary>
public class LotteryTests : GameTest
{
    /// <summary>
    /// Order matters: index i holds the balance that wheel slot i pays into, so the free-spin test
    /// can compare the snapshots slot by slot.
    /// </summary>
    private static int[] Counts()
    {
        return new[]
        {
            PlayerDataManager.GetCoinsOne(), PlayerDataManager.GetCoinsTwo(), PlayerDataManager.GetItemCount("Drink"),
            PlayerDataManager.GetItemCount("Battery"), PlayerDataManager.GetItemCount("AutoShot"), PlayerDataManager.GetItemCount("Summoner"),
        };
    }

    private static TurnTableControl Wheel()
    {
        return Find("UILottery/center/wheel").GetComponent<TurnTableControl>();
    }

    [Fact]
    public void FreeSpinHoldsTheScreenWhileTurningThenGrantsTheSlotItStopsOn()
    {
        StartMenu();
        Run("click UILottery");
        int[] before = Counts();

        // Pressing back right after spinning checks that the screen stays put and its input stays
        // locked while the wheel turns.
        Run("click lottery_button_bk", "click ui_top_menu_back_button_bk");
        Assert.False(Find("center/lottery_button_bk").GetComponent<UIButton>().isEnabled);
        Assert.False(Manager.currentState.Enable);
        Assert.Equal("UILottery", Manager.currStateName);

        Run("wait 9");
        // Each slot covers 60 degrees of the stop angle. For example, an angle of 130 gives slot
        // 2, so only the Drink count should rise, by 1.
        int slot = (int)(Wheel().CurrentAngel / 60);
        int[] granted = new int[6];
        granted[slot] = new[] { 350, 20, 1, 2, 1, 1 }[slot];
        Assert.Equal(granted, Counts().Zip(before, (after, was) => after - was));
        Assert.Equal("1 " + (REWARDTYPE)slot + " " + granted[slot], Text("BounsDialog/label"));
        Assert.True(Find("center/lottery_button_bk").GetComponent<UIButton>().isEnabled);
        Assert.True(Manager.currentState.Enable);
    }

    [Fact]
    public void PaidSpinShortOfGoldOpensTheGoldMenuWithTheShortfallAndDoesNotSpin()
    {
        // Marking today's free spins as used makes the spin button charge gold.
        PlayerPrefs.SetString("FreeTimesDay", DateTime.Now.ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("FreeTimes", 0);
        PlayerPrefs.SetInt("CoinsTwo", 3);
        StartMenu();
        Run("click UILottery");
        TurnTableControl wheel = Wheel();
        int[] before = Counts();

        Run("click lottery_button_bk", "wait 9");
        Assert.Equal("UIGoldMenu", Manager.currStateName);
        // The shortfall is the ten-gold price minus the three held: 10 - 3 = 7.
        Assert.Equal("7", Text("UIGoldMenu/info"));
        Assert.Equal(before, Counts());
        Assert.Equal(0f, wheel.CurrentAngel);
        Assert.Null(Find("BounsDialog"));
    }

    [Fact]
    public void PaidSpinTakesTenGoldAndIsCountedOnceAsPaid()
    {
        PlayerPrefs.SetString("FreeTimesDay", DateTime.Now.ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("FreeTimes", 0);
        PlayerPrefs.SetInt("CoinsTwo", 30);
        StartMenu();
        Run("click UILottery");
        var log = new System.IO.StringWriter();
        var console = Console.Out;
        // Console output is captured so the analytics line can be read. The finally block restores
        // the console even when Run throws, so later tests still write to the real console.
        Console.SetOut(log);
        try
        {
            Run("click lottery_button_bk");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(20, PlayerDataManager.GetCoinsTwo());
        Assert.Contains("Flurry lottery: join = TRUE", log.ToString());
        Assert.DoesNotContain("join = FALSE", log.ToString());
    }

    [Fact]
    public void LastFreeSpinIsSavedSoTheNextVisitShowsThePrice()
    {
        StartMenu();
        // The yes click answers the reward dialog. After this spin the screen already shows the
        // buy price, and the rest of the test checks that this survives leaving the screen and
        // coming back.
        Run("click UILottery", "click lottery_button_bk", "wait 9", "click yes");
        Assert.NotNull(Find("UILottery/center/buy"));
        Run("click ui_top_menu_back_button_bk", "wait 1");
        Assert.Equal("UIMainMenu", Manager.currStateName);

        Run("click UILottery");
        Assert.Null(Find("UILottery/center/free"));
        Assert.NotNull(Find("UILottery/center/buy"));
        Assert.Equal("10", Text("UILottery/center/buy/price"));
    }
}
