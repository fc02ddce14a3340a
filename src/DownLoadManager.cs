using System;
using UnityEngine;

/// <summary>
/// Runs the downloads of assets from the asset server, whose address is a setting: the environment
/// variable ASSET_SERVER_URL, else the AssetServer folder beside the game.
/// </summary>
public class DownLoadManager : SingletonDontDestoryUnity<DownLoadManager>
{
    public enum ErrorCode
    {
        None,
        Canceled,
        NetError,
    }

    public static string ServerUrl = Environment.GetEnvironmentVariable("ASSET_SERVER_URL") ?? new Uri(AppContext.BaseDirectory + "AssetServer/").AbsoluteUri;
}
