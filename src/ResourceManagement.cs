/*
 * Loads asset bundles from the assets folder under Application.persistentDataPath into memory and
 * caches them in a static dictionary, reached through a lazily created shared instance. Names are
 * keyed with ".bytes" appended when missing. LoadAssetBunld reads the file named key + ".unity3d"
 * only on a cache miss. GetAssetBunld loads on demand. UnLoadAssetBunld unloads the bundle
 * together with objects loaded from it, and drops the cache entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ResourceManagement
{

    /// <summary>
    /// The assets folder under the data folder, read through FileInfo.
    /// </summary>
    string filepath = Application.persistentDataPath + "/assets/";

    /// <summary>
    /// Static, so the cache is shared by every instance and lasts until entries are removed.
    /// </summary>
    static Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();

    static ResourceManagement _instace = null;
    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static ResourceManagement GetInstance()
    {
        if (_instace == null)
        {
            _instace = new ResourceManagement();
        }
        return _instace;
    }
    /// <summary>
    /// 加载资源包
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool LoadAssetBunld(string name)
    {
        if (name == null || name.Equals(string.Empty))
        {
            return false;
        }
        // This checks Contains, not EndsWith: "ui" becomes "ui.bytes", but any name with ".bytes"
        // anywhere is kept as it is.
        if (!name.Contains(".bytes"))
        {
            name = name + ".bytes";
        }
        AssetBundle assetbundle = null;
        if (loadedBundles.TryGetValue(name, out assetbundle) == false)
        {        
            AssetBundle loadedBundle = null;
           // Example: the key "ui.bytes" is read from the assets folder path, then "//", then
           // "ui.bytes.unity3d".
           FileInfo info = new FileInfo(filepath + "//" + name + ".unity3d");
           if (!info.Exists)
           {
               // A missing file logs "No" and returns false; nothing is cached, so later calls try
               // the file again.
               Debug.Log("No");
           }
           else
           {
                using (FileStream fsRead = info.OpenRead())
                {
                byte[] byteInfo = new byte[fsRead.Length];
                fsRead.Read(byteInfo, 0, int.Parse(fsRead.Length.ToString()));
               // The whole file is read into memory and the bundle is built at once, in the same
               // frame.
               loadedBundle = AssetBundle.CreateFromMemoryImmediate(byteInfo);
                }
           }
             if (loadedBundle != null)
               {
                 loadedBundles.Add(name, loadedBundle);
                   return true;
               }
               else
                   return false;

           
        }
        else
            return true;
    }
    /// <summary>
    /// 获取资源包，未加载时先加载
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public AssetBundle GetAssetBunld(string name)
    {
        if (name == null || name.Equals(string.Empty))
        {
            return null;
        }
        if (!name.Contains(".bytes"))
        {
            name = name + ".bytes";
        }
        AssetBundle assetbundle = null;
        bool isCached = loadedBundles.TryGetValue(name, out assetbundle);
        // A missing key triggers a load; a key holding null is seen as loaded by LoadAssetBunld,
        // so null comes back.
        if (!isCached || assetbundle == null)
        {
            if (LoadAssetBunld(name))
            {
                isCached = loadedBundles.TryGetValue(name, out assetbundle);
                if (isCached && assetbundle != null)
                {
                    WelrotroLog.warn("LoadAssetBunld at first");
                    return assetbundle;
                }
            }
            return null;
        }
        return assetbundle;

    }
    /// <summary>
    /// 卸载资源包
    /// </summary>
    /// <param name="name"></param>
    public void UnLoadAssetBunld(string name)
    {
        // Going through GetAssetBunld loads a bundle that is not cached yet, only to unload it at
        // once.
        AssetBundle assetbundle = GetAssetBunld(name);
        if (assetbundle != null)
        {
            assetbundle.Unload(true);
        }
        if (name != null && !name.Contains(".bytes"))
        {
            name = name + ".bytes";
        }
        // The key gets the same ".bytes" suffix as when loading; a null name reaches Remove and
        // throws.
        loadedBundles.Remove(name);
    }
}
