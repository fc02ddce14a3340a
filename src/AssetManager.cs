using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Dorvotra.Config;
using Dorvotra.Resource;

/// <summary>
/// Which assets can be loaded: one listed in the downloadable-assets table only once it has been
/// downloaded to persistentDataPath; all else is built in.
/// </summary>
public class AssetManager : SingletonDontDestoryUnity<AssetManager>
{
    private List<AssetBase> assetList;
    private Dictionary<string, byte[]> loadedAssets = new Dictionary<string, byte[]>();

    protected override void Awake()
    {
        base.Awake();
        assetList = TableReader.Read<AssetBase>("Assets");
    }

    public bool IsCanLoadAsset(string name)
    {
        AssetBase asset = GetAsset(name);
        return asset == null || File.Exists(asset.LocalPath);
    }

    /// <summary>
    /// Reads a downloaded asset into memory; a built-in one needs nothing.
    /// </summary>
    public void LoadAsset(string name)
    {
        AssetBase asset = GetAsset(name);
        if (asset != null && !loadedAssets.ContainsKey(name))
        {
            loadedAssets.Add(name, File.ReadAllBytes(asset.LocalPath));
        }
    }

    public AssetBase GetAsset(string name)
    {
        return assetList.Find(a => a.Name == name);
    }
}
