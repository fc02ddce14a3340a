/*
 * Each table is read through TableReader the first time a getter asks for it, and that list is
 * kept for every later call, so all callers share the same list objects. Weapon rows are reached
 * only through a per-name WeaponTableData cache or a list of names.
 */
using System.Collections.Generic;
using Dorvotra.Config;

/// <summary>
/// The game's data tables (regions, packages, levels, weapons), read once from Resources/Config.
/// </summary>
public static class DataManager
{
    private static List<RegionData> regionDataList;
    private static List<PackageData> packageDataList;
    private static List<LevelData> levelDataList;
    private static List<WeaponData> weaponDataList;
    private static Dictionary<string, WeaponTableData> weaponTable = new Dictionary<string, WeaponTableData>();

    public static List<RegionData> GetRegionDataList()
    {
        if (regionDataList == null)
        {
            // A null field means the table has not been read yet. A table with only a header line
            // gives an empty list rather than null, so it is not read again.
            regionDataList = TableReader.Read<RegionData>("Region");
        }
        return regionDataList;
    }

    public static RegionData GetRegionData(string name)
    {
        // Find returns null when no region has that name; when names repeat, the first match in
        // table order wins.
        return GetRegionDataList().Find(r => r.RegionName == name);
    }

    public static List<PackageData> GetPackageDataList()
    {
        if (packageDataList == null)
        {
            packageDataList = TableReader.Read<PackageData>("Package");
        }
        return packageDataList;
    }

    public static List<LevelData> GetLevelDataList()
    {
        if (levelDataList == null)
        {
            levelDataList = TableReader.Read<LevelData>("Level");
        }
        return levelDataList;
    }

    private static List<WeaponData> GetWeaponDataList()
    {
        if (weaponDataList == null)
        {
            weaponDataList = TableReader.Read<WeaponData>("Weapon");
        }
        return weaponDataList;
    }

    public static WeaponTableData GetWeaponTableData(string name)
    {
        WeaponTableData data;
        // Each name gets one WeaponTableData, made on first request and reused afterwards, so a
        // change made to it is seen by every later caller. A name missing from the weapon table is
        // cached too: Find gives null, and the constructor receives that null row.
        if (!weaponTable.TryGetValue(name, out data))
        {
            data = new WeaponTableData(GetWeaponDataList().Find(w => w.tableName == name));
            weaponTable.Add(name, data);
        }
        return data;
    }

    /// <summary>
    /// Table names of one class, in table order.
    /// </summary>
    public static List<string> GetWeaponNameList(WeaponData.WeaponType type)
    {
        // A new list is built on each call, so a caller can change it without touching the cached
        // rows.
        return GetWeaponDataList().FindAll(w => w.weaponType == type).ConvertAll(w => w.tableName);
    }
}
