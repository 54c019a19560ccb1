using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using WelroTro;

/// <summary>
/// Asset bundles by name (for example "common/Win"): read from the download cache under
/// persistentDataPath, else from the copy shipped with the app, else downloaded from bundleURL +
/// name + ".unity3d" and cached. Names given to AddAssetName count as in use until
/// RemoveUseAsseteName; ClearAssetGc unloads the bundles no longer in use. A failed request stays
/// failed until InitLoadSet.
/// </summary>
public class AssetResources
{
    /// <summary>
    /// Where bundles are downloaded from.
    /// </summary>
    public static string bundleURL = "http://bundle.lines.example/bundles/";

    public static AssetResources instance = new AssetResources();

    public Dictionary<string, BundleFile> bundleFiles = new Dictionary<string, BundleFile>();

    public ArrayList tempBattleAssetList = new ArrayList();

    public string currentMainMapMusicName = string.Empty;

    public bool isForceCnageCopy;

    /// <summary>
    /// Unlock level of each map function button, comma-separated (config "GuideConfig").
    /// </summary>
    public string guideConfig;

    public string shareMessage1;

    public string weChatShareMessage;

    private Dictionary<string, int> useCounts = new Dictionary<string, int>();

    private List<string> loading = new List<string>();

    private Dictionary<string, string> requestErrors = new Dictionary<string, string>();

    public AssetResources()
    {
        guideConfig = WelrotroConfig.instance().getConfigValue("GuideConfig");
        shareMessage1 = WelrotroConfig.instance().getConfigValue("ShareMessage1");
        weChatShareMessage = WelrotroConfig.instance().getConfigValue("WeChatShareMessage");
    }

    public void AddAssetName(string name)
    {
        int count;
        useCounts.TryGetValue(name, out count);
        useCounts[name] = count + 1;
        LoadAssetBundleByName(name);
    }

    /// <summary>
    /// Releases one use of each name in use that starts with this one ("activity" releases
    /// "activity/Activity"); an empty name (no map music yet) releases none.
    /// </summary>
    public void RemoveUseAsseteName(string name)
    {
        foreach (string used in new List<string>(useCounts.Keys))
        {
            if (name.Length == 0 || !used.StartsWith(name))
            {
                continue;
            }
            if (useCounts[used] <= 1)
            {
                useCounts.Remove(used);
            }
            else
            {
                useCounts[used] = useCounts[used] - 1;
            }
        }
    }

    public void LoadAssetBundleByName(string name)
    {
        if (bundleFiles.ContainsKey(name) || loading.Contains(name) || requestErrors.ContainsKey(name))
        {
            return;
        }
        loading.Add(name);
        WelrotroEngineOld.GetInstance().StartCoroutine(LoadBundle(name));
    }

    /// <summary>
    /// Loads again every bundle still in use.
    /// </summary>
    public void AutoPreLoadAssets()
    {
        foreach (string name in new List<string>(useCounts.Keys))
        {
            LoadAssetBundleByName(name);
        }
    }

    public bool IsRequestDone(string name)
    {
        return bundleFiles.ContainsKey(name) || requestErrors.ContainsKey(name);
    }

    public bool IsRequestError(string name)
    {
        return requestErrors.ContainsKey(name);
    }

    public bool IsDownloaded(string name)
    {
        return bundleFiles.ContainsKey(name) || File.Exists(CachePath(name));
    }

    /// <summary>
    /// Forgets failed requests so they can be tried again.
    /// </summary>
    public void InitLoadSet()
    {
        requestErrors.Clear();
    }

    public AssetBundle GetAssetBundle(string name)
    {
        BundleFile file;
        if (!bundleFiles.TryGetValue(name, out file))
        {
            return null;
        }
        return file.asset;
    }

    public object GetAssetByName(string name)
    {
        return GetAssetBundle(name);
    }

    /// <summary>
    /// The named asset of the bundle; an empty asset name gives its main asset.
    /// </summary>
    public T GetContents<T>(string name, string assetName) where T : UnityEngine.Object
    {
        if (assetName == null || assetName.Equals(string.Empty))
        {
            return GetContentsByMainAssete<T>(name, assetName);
        }
        return GetContentsByAssetBundle<T>(name, assetName);
    }

    public T GetContentsByAssetBundle<T>(string name, string assetName) where T : UnityEngine.Object
    {
        return GetAssetBundle(name).LoadAsset<T>(assetName);
    }

    /// <summary>
    /// The bundle's main asset, named after the last part of the bundle name.
    /// </summary>
    public T GetContentsByMainAssete<T>(string name, string folder) where T : UnityEngine.Object
    {
        return GetContentsByAssetBundle<T>(name, name.Substring(name.LastIndexOf('/') + 1));
    }

    /// <summary>
    /// Unloads the bundles no longer in use; objects made from them stay.
    /// </summary>
    public void ClearAssetGc()
    {
        foreach (string name in new List<string>(bundleFiles.Keys))
        {
            if (!useCounts.ContainsKey(name))
            {
                bundleFiles[name].asset.Unload(false);
                bundleFiles.Remove(name);
            }
        }
    }

    public void ClearBattleAssetList()
    {
        tempBattleAssetList.Clear();
    }

    /// <summary>
    /// Drops the map bundles from the cache; the caller unloads the map bundle it holds.
    /// </summary>
    public void ClearMapAssetBundle()
    {
        foreach (string name in new List<string>(bundleFiles.Keys))
        {
            if (name.StartsWith("mapScence/"))
            {
                bundleFiles.Remove(name);
            }
        }
    }

    private IEnumerator LoadBundle(string name)
    {
        string cachePath = CachePath(name);
        bool isCached = File.Exists(cachePath);
        // A bundle that ships with the app (Resources "AssetBundles/<name>") is not downloaded.
        TextAsset shipped = Resources.Load<TextAsset>("AssetBundles/" + name);
        if (shipped != null && !isCached)
        {
            loading.Remove(name);
            bundleFiles[name] = new BundleFile();
            bundleFiles[name].asset = AssetBundle.LoadFromMemory(shipped.bytes);
            yield break;
        }
        WWW www = new WWW(isCached ? "file://" + cachePath : bundleURL + name + ".unity3d");
        while (!www.isDone)
        {
            yield return null;
        }
        loading.Remove(name);
        if (www.error != null)
        {
            requestErrors[name] = www.error;
            yield break;
        }
        if (!isCached)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
            File.WriteAllBytes(cachePath, www.bytes);
        }
        BundleFile file = new BundleFile();
        file.asset = AssetBundle.LoadFromMemory(www.bytes);
        bundleFiles[name] = file;
    }

    private string CachePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, "AssetBundles", name + ".unity3d");
    }
}
