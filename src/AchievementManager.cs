using UnityEngine;

/// <summary>
/// Counts what the player has done for the achievements; the count of bought weapons is saved.
/// </summary>
public class AchievementManager
{
    public void AddAchievementBuyWeapon(WeaponTableData data)
    {
        PlayerPrefs.SetInt("AchievementBuyWeapon", PlayerPrefs.GetInt("AchievementBuyWeapon") + 1);
    }
}
