using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon upgrades that take time. Each pending one is saved player data, "TableName,Index,DoneTime"
/// (Unix seconds) joined by ';' under the key ImportUpdate, and is due once its time has come.
/// </summary>
public class ImportUpdateManager
{
    public class UpdateWeaponInfo
    {
        public string TableName;
        public int Index;
        public long DoneTime;

        public override string ToString()
        {
            return TableName + " upgrade " + Index;
        }
    }

    private const string SaveKey = "ImportUpdate";

    private List<UpdateWeaponInfo> Load()
    {
        List<UpdateWeaponInfo> list = new List<UpdateWeaponInfo>();
        foreach (string item in PlayerPrefs.GetString(SaveKey).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] values = item.Split(',');
            list.Add(new UpdateWeaponInfo { TableName = values[0], Index = int.Parse(values[1]), DoneTime = long.Parse(values[2]) });
        }
        return list;
    }

    public bool UpdateWaitTimeOk(out UpdateWeaponInfo info)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        info = Load().Find(i => i.DoneTime <= now);
        return info != null;
    }

    public void DeletaWeaponInfo(UpdateWeaponInfo info)
    {
        List<UpdateWeaponInfo> list = Load();
        list.RemoveAll(i => i.TableName == info.TableName && i.Index == info.Index && i.DoneTime == info.DoneTime);
        PlayerPrefs.SetString(SaveKey, string.Join(";", list.ConvertAll(i => i.TableName + "," + i.Index + "," + i.DoneTime)));
    }
}
