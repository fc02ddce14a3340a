using System;
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs: cash and gold, items, energy, weapons with their
/// packed upgrade levels, equipment, settings and the free spins of the prize wheel.
/// </summary>
public static class PlayerDataManager
{
    public static string[] IapItem = { "coins_pack_1", "coins_pack_2", "coins_pack_3", "coins_pack_4", "coins_pack_5", "coins_pack_6" };
    public static int[] MoneyCoinsItems = { 12000, 30000, 65000, 140000, 300000, 800000 };

    private const string DefaultRegion = "Montana";
    private const string DefaultWeapon = "Rifle01";

    private static int currentFreeTimes;

    public static int gameAllTimes
    {
        get { return PlayerPrefs.GetInt("GameAllTimes"); }
        set { PlayerPrefs.SetInt("GameAllTimes", value); }
    }

    public static string GetCurrentRegionName()
    {
        return PlayerPrefs.GetString("CurrentRegion", DefaultRegion);
    }

    public static int GetHaveStarCount(string region)
    {
        return PlayerPrefs.GetInt("Star" + region);
    }

    public static int GetPlayerLevel()
    {
        return PlayerPrefs.GetInt("PlayerLevel", 1);
    }

    #region weapons
    public static string GetCurrentUseWeapon()
    {
        return PlayerPrefs.GetString("CurrentWeapon", DefaultWeapon);
    }

    public static void SetCurrentUseWeapon(string name)
    {
        PlayerPrefs.SetString("CurrentWeapon", name);
    }

    public static string GetCurrentUseVision()
    {
        return PlayerPrefs.GetString("CurrentVision");
    }

    public static void SetCurrentUseVision(string name)
    {
        PlayerPrefs.SetString("CurrentVision", name);
    }

    public static string GetCurrentUseTruck()
    {
        return PlayerPrefs.GetString("CurrentTruck");
    }

    public static void SetCurrentUseTruck(string name)
    {
        PlayerPrefs.SetString("CurrentTruck", name);
    }

    public static void SetCurrentUseBoat(string name)
    {
        PlayerPrefs.SetString("CurrentBoat", name);
    }

    /// <summary>
    /// Below 1 the weapon is not owned; the default weapon is owned from the start.
    /// </summary>
    public static long GetWeaponState(string name)
    {
        return long.Parse(PlayerPrefs.GetString("WeaponState" + name, name == DefaultWeapon ? "1" : "0"));
    }

    public static void SaveWeaponState(string name, long state)
    {
        PlayerPrefs.SetString("WeaponState" + name, state.ToString());
    }

    /// <summary>
    /// The low byte of a weapon state says it is owned; upgrade level i is byte i + 1.
    /// </summary>
    public static int GetUpgrade(long state, int index)
    {
        return (int)((state >> ((index + 1) * 8)) & 0xFF);
    }

    public static long SetUpgrade(long state, int index, int level)
    {
        int shift = (index + 1) * 8;
        return (state & ~(0xFFL << shift)) | ((long)level << shift);
    }

    public static void SetTestShootTips(string name)
    {
        PlayerPrefs.SetInt("TestShootTips" + name, 1);
    }

    /// <summary>
    /// True while the weapon has not been tried on the test range, so its tip still shows.
    /// </summary>
    public static bool GetTestShootTips(string name)
    {
        return PlayerPrefs.GetInt("TestShootTips" + name) == 0;
    }
    #endregion

    #region cash, gold and items
    public static int GetCoinsOne()
    {
        return PlayerPrefs.GetInt("CoinsOne", 5000);
    }

    public static int GetCoinsTwo()
    {
        return PlayerPrefs.GetInt("CoinsTwo", 20);
    }

    public static void AddCoinsOne(int count)
    {
        PlayerPrefs.SetInt("CoinsOne", GetCoinsOne() + count);
    }

    public static void AddConisTwo(int count)
    {
        PlayerPrefs.SetInt("CoinsTwo", GetCoinsTwo() + count);
    }

    /// <summary>
    /// Takes the cost when there is enough and returns what is left; a negative result is the
    /// shortfall, and nothing is taken.
    /// </summary>
    public static int UseCoinsOne(int cost)
    {
        int rest = GetCoinsOne() - cost;
        if (rest >= 0)
        {
            PlayerPrefs.SetInt("CoinsOne", rest);
        }
        return rest;
    }

    public static int UseCoinsTwo(int cost)
    {
        int rest = GetCoinsTwo() - cost;
        if (rest >= 0)
        {
            PlayerPrefs.SetInt("CoinsTwo", rest);
        }
        return rest;
    }

    public static int GetItemCount(string item)
    {
        return PlayerPrefs.GetInt(item);
    }

    private static void AddItem(string item, int count)
    {
        PlayerPrefs.SetInt(item, GetItemCount(item) + count);
    }

    public static void AddDrink(int count)
    {
        AddItem("Drink", count);
    }

    public static void AddBattery(int count)
    {
        AddItem("Battery", count);
    }

    public static void AddSummoner(int count)
    {
        AddItem("Summoner", count);
    }

    public static void AddAutoShot(int count)
    {
        AddItem("AutoShot", count);
    }

    public static int GetPlayerEnergy()
    {
        return PlayerPrefs.GetInt("Energy", 5);
    }

    public static void AddEnergy(int count)
    {
        PlayerPrefs.SetInt("Energy", GetPlayerEnergy() + count);
    }

    /// <summary>
    /// False when the energy is short; with onlyCheck nothing is taken.
    /// </summary>
    public static bool UsePlayerEnergy(int cost, bool onlyCheck)
    {
        if (GetPlayerEnergy() < cost)
        {
            return false;
        }
        if (!onlyCheck)
        {
            AddEnergy(-cost);
        }
        return true;
    }

    public static void SetDoubleCashState(bool isDouble)
    {
        PlayerPrefs.SetInt("DoubleCash", isDouble ? 1 : 0);
    }
    #endregion

    #region settings
    public static bool ReadMusic()
    {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }

    public static void SaveMusic(bool isOn)
    {
        PlayerPrefs.SetInt("Music", isOn ? 1 : 0);
    }

    public static bool ReadSound()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static void SaveSound(bool isOn)
    {
        PlayerPrefs.SetInt("Sound", isOn ? 1 : 0);
    }

    public static bool ReadNotification(int index)
    {
        return PlayerPrefs.GetInt("Notification" + index, 1) == 1;
    }

    public static void SaveNotification(int index, bool isOn)
    {
        PlayerPrefs.SetInt("Notification" + index, isOn ? 1 : 0);
    }
    #endregion

    #region free spins
    /// <summary>
    /// Loads today's free spins: the saved count when it was saved today, else the day's one.
    /// </summary>
    public static void GetFreeDataTimes()
    {
        if (PlayerPrefs.GetString("FreeTimesDay") == DateTime.Now.ToString("yyyy-MM-dd"))
        {
            currentFreeTimes = PlayerPrefs.GetInt("FreeTimes");
        }
        else
        {
            currentFreeTimes = 1;
        }
    }

    public static int GetCurrentFreeTimes()
    {
        return currentFreeTimes;
    }

    public static void UseFreeTimes()
    {
        currentFreeTimes--;
    }

    public static void SaveFreeDataTimes()
    {
        PlayerPrefs.SetString("FreeTimesDay", DateTime.Now.ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("FreeTimes", currentFreeTimes);
    }
    #endregion
}
