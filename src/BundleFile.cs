using UnityEngine;

/// <summary>
/// A loaded asset bundle held by AssetResources.
/// </summary>
public class BundleFile
{
    public AssetBundle asset;
}
