/*
 * Opens the coin shop from the main menu and checks its pack labels and what a purchase credits.
 * AppStore.Pays decides whether the store completes a purchase. With it unset, a click on the
 * second pack leaves the balance unchanged and shows a toast; with it set, the same click adds
 * that pack's amount.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The coin shop: its pack amounts and purchases through the app store.
/// </summary>
public class MoneyMenuTests : GameTest
{
    [Fact]
    public void ShowsThePackAmountsAndAnUnpaidPurchaseAddsNoCoins()
    {
        StartMenu();
        Run("click UIMoneyMenu", "wait 1");
        Assert.Equal("UIMoneyMenu", Manager.currStateName);
        string[] amounts = { "12,000", "30,000", "65,000", "140,000", "300,000", "800,000" };
        for (int i = 0; i < amounts.Length; i++)
        {
            Assert.Equal(amounts[i], Text("money_button_item" + (i + 1) + "/num"));
        }

        int coins = PlayerDataManager.GetCoinsOne();
        Run("click money_button_item2");
        Assert.Equal(coins, PlayerDataManager.GetCoinsOne());
        Assert.Equal("Purchase not completed", Text("ToastDialog(Clone)/label"));
    }

    [Fact]
    public void PaidPurchaseCreditsThatPacksCoins()
    {
        AppStore.Pays = true;
        StartMenu();
        Run("click UIMoneyMenu", "wait 1");
        int coins = PlayerDataManager.GetCoinsOne();

        Run("click money_button_item2");
        // Index 1 is the second pack, which matches money_button_item2 because the button names
        // count from 1.
        Assert.Equal(coins + PlayerDataManager.MoneyCoinsItems[1], PlayerDataManager.GetCoinsOne());
    }
}
