/*
 * Opens the weapon store from the main menu on a store class and an item. The checks read labels,
 * saved balances, weapon states and the model that UIShowWeaponModel shows. Label returns null for
 * a missing object, which lets a theory expect a hidden element. CoinsOne holds cash and CoinsTwo
 * holds gold, as the buy tests' starting balances and prices show.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The weapon store: selecting, stats, prices and locks, buying, equipping, model download and inspection.
/// </summary>
public class StoreTests : GameTest
{
    /// <summary>
    /// Path of the single-buy button's price label, shared by the buy, lock and download tests.
    /// </summary>
    private const string OnePrice = "buy_one/weapon_store_buy_one_button_bk/price";

    private static void OpenStore(string storeClass, string item)
    {
        StartMenu();
        Run("click UIStore", "click " + storeClass, "wait 1", "click " + item);
    }

    private static string Label(string path)
    {
        // The null-conditional turns a missing object into null text instead of throwing.
        return Find(path)?.GetComponent<UILabel>().text;
    }

    private static GameObject Model
    {
        get { return SingletonUnity<UIShowWeaponModel>.Instance.weaponObject; }
    }

    [Fact]
    public void BuyWithCashThenEquip()
    {
        OpenStore("Rifle", "WeaponStoreItem1");
        Assert.Equal("Ranger 308", Text("info/weapon_name"));

        Run("click weapon_store_buy_one_button_bk");
        // Cash falls to 3800 after buying Ranger 308, and Rifle02 is marked as owned with state 1.
        Assert.Equal(3800, PlayerDataManager.GetCoinsOne());
        Assert.Equal(1, PlayerDataManager.GetWeaponState("Rifle02"));
        Assert.Equal("Ranger 308", Text("ShowBuyNewWeapon/label"));
        Assert.Equal(AudioManager.UIWeaponPurchase, SingletonDontDestoryUnity<AudioManager>.Instance.lastSound);

        Run("click weapon_store_equip_button_bk");
        Assert.Equal("Rifle02", PlayerDataManager.GetCurrentUseWeapon());
        Assert.Equal("Equipped", Text("weapon_store_equip_button_bk/label"));
        Assert.False(Find("weapon_store_equip_button_bk").GetComponent<UIButton>().isEnabled);
        Assert.Equal("Equipped", Text("WeaponStoreItem1/state"));
    }

    [Theory]
    [InlineData(100, "UIStore", 15, 1, null)]
    [InlineData(20, "UIGoldMenu", 20, 0, "65")]
    public void GoldBuyChargesTheDiscountRoundedUpOrOpensGoldMenuWithTheShortfall(int gold, string state, int goldLeft, long owned, string shortfall)
    {
        PlayerPrefs.SetInt("CoinsTwo", gold);
        OpenStore("Rifle", "WeaponStoreItem2");
        // 85 is the price charged, and 99 is shown as the price before the discount.
        Assert.Equal("85", Text(OnePrice));
        Assert.Equal("99", Text("buy_one/weapon_store_buy_one_button_bk/off_price/value"));

        Run("click weapon_store_buy_one_button_bk", "wait 1");
        Assert.Equal(state, Manager.currStateName);
        // With 100 gold the buy leaves 100 - 85 = 15. With 20 gold nothing is spent and the gold
        // menu shows the shortfall 85 - 20 = 65. Cash stays at 5000 in both cases.
        Assert.Equal(goldLeft, PlayerDataManager.GetCoinsTwo());
        Assert.Equal(5000, PlayerDataManager.GetCoinsOne());
        Assert.Equal(owned, PlayerDataManager.GetWeaponState("Rifle03"));
        Assert.Equal(shortfall, Label("UIGoldMenu/info"));
    }

    [Theory]
    [InlineData(5, "Gain 6 :) in Alaska to unlock", null)]
    [InlineData(6, null, "3000")]
    public void RegionLockHidesTheBuyButtonsUntilEnoughStars(int stars, string hint, string price)
    {
        // Six Alaska stars unlock this item: with five the hint shows and there is no price, and
        // with six the 3000 price shows.
        PlayerPrefs.SetInt("StarAlaska", stars);
        OpenStore("Rifle", "WeaponStoreItem3");
        Assert.Equal(hint, Label("bottom/unlock/tips"));
        Assert.Equal(price, Label(OnePrice));
        Assert.Null(Find("bottom/buy_two"));
    }

    [Theory]
    [InlineData("ORV", "Damper", "75 %", "60 %")]
    [InlineData("TVG", "Duration", "30s", "1.5s")]
    public void VehicleAndVisionRowsShowTheirOwnStats(string storeClass, string name0, string value0, string value1)
    {
        OpenStore(storeClass, "WeaponStoreItem0");
        Assert.Equal(name0, Text("info/name0"));
        Assert.Equal(value0, Text("info/value0"));
        Assert.Equal(value1, Text("info/value1"));
        Assert.Equal("", Text("info/value2"));
        // Vehicle and vision items have no test-shoot button, and their third stat row is empty.
        Assert.Null(Find("weapon_store_shoot_button_bk"));
    }

    [Fact]
    public void EquippingNightVisionSetsTheVision()
    {
        OpenStore("TVG", "WeaponStoreItem0");
        Run("click weapon_store_buy_one_button_bk", "click weapon_store_equip_button_bk");
        Assert.Equal("Vision01", PlayerDataManager.GetCurrentUseVision());
        // Equipping a vision leaves the equipped weapon unchanged.
        Assert.Equal("Rifle01", PlayerDataManager.GetCurrentUseWeapon());
        Assert.Equal("Equipped", Text("WeaponStoreItem0/state"));
    }

    [Fact]
    public void ModelDownloadShowsProgressThenTheButtonsAndModel()
    {
        OpenStore("Rifle", "WeaponStoreItem4");
        Assert.Null(Model);
        Assert.Null(Find("bottom/buy_one"));
        // While downloading, the progress label reads downloaded and total kilobytes, each with
        // one decimal place.
        Assert.Matches(@"^\d+\.\dKB / 12\.0KB$", Text("downloading/progress"));

        Run("wait 1");
        Assert.Null(Find("bottom/downloading"));
        Assert.Equal("2000", Text(OnePrice));
        Assert.Equal("Rifle05Model", Model.name);
    }

    [Fact]
    public void FailedDownloadOffersARetryWhoseYesDownloadsAgain()
    {
        string serverUrl = DownLoadManager.ServerUrl;
        // Pointing the server at a missing local folder makes the download fail. The real URL is
        // restored before yes is clicked, so the retry succeeds.
        DownLoadManager.ServerUrl = new Uri(Path.Combine(Path.GetTempPath(), "no-asset-server") + "/").AbsoluteUri;
        OpenStore("Rifle", "WeaponStoreItem4");
        Run("wait 1");
        Assert.NotNull(Find("YesOrNoDialog"));
        Assert.Null(Model);

        DownLoadManager.ServerUrl = serverUrl;
        Run("click yes", "wait 1");
        Assert.Null(Find("YesOrNoDialog"));
        Assert.Equal("2000", Text(OnePrice));
        Assert.Equal("Rifle05Model", Model.name);
    }

    [Theory]
    [InlineData("WeaponStoreItem0", 100, "Ranger 308")]
    [InlineData("WeaponStoreItem2", -200, "Hunter 30")]
    public void DragThatClipsTheSelectionSelectsTheNearestVisibleItem(string item, int dy, string selected)
    {
        OpenStore("Rifle", item);
        // A vertical drag over the item list moves the selected item out of view, and the nearest
        // item still visible becomes selected.
        Run("drag 200 300 0 " + dy);
        Assert.Equal(selected, Text("info/weapon_name"));
    }

    [Fact]
    public void DragOnTheModelInspectsItUntilEscape()
    {
        OpenStore("Rifle", "WeaponStoreItem0");
        Run("drag 600 300 50 0");
        // Dragging over the model switches it to SMOOTH_STATE inspection. Selecting another item
        // still works, and Escape returns the model to WAIT_STATE rather than leaving the store.
        Assert.Equal(UIShowWeaponModel.LookWeaponState.SMOOTH_STATE, SingletonUnity<UIShowWeaponModel>.Instance.lookState);
        Run("click WeaponStoreItem1");
        Assert.Equal("Hunter 30", Text("info/weapon_name"));

        Run("key Escape");
        Assert.Equal(UIShowWeaponModel.LookWeaponState.WAIT_STATE, SingletonUnity<UIShowWeaponModel>.Instance.lookState);
        Assert.Equal("UIStore", Manager.currStateName);
        Assert.True(Manager.currentState.Enable);
    }
}
