using UnityEngine;

/// <summary>
/// Keeps the pet icon bundle in use on the win screen.
/// </summary>
public class LoadPetIconOverCallBack : MonoBehaviour
{
    private string current;

    /// <summary>
    /// The bundle now in use; the one before is let go (null: none).
    /// </summary>
    public void ChoseAssetsBundle(string assetName)
    {
        if (current != null)
        {
            AssetResources.instance.RemoveUseAsseteName(current);
        }
        current = assetName;
        if (assetName != null)
        {
            AssetResources.instance.AddAssetName(assetName);
        }
    }
}
