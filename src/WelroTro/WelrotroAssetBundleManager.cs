using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Static access to the bundles cached by ResourceManagement.
    /// </summary>
    public class WelrotroAssetBundleManager
    {
        public static bool LoadAssetBunld(string bundleName)
        {
            return ResourceManagement.GetInstance().LoadAssetBunld(bundleName);
        }

        /// <summary>
        /// The named asset of the bundle, or null when the bundle is not there.
        /// </summary>
        public static T GetContents<T>(string bundleName, string assetName) where T : Object
        {
            AssetBundle bundle = ResourceManagement.GetInstance().GetAssetBunld(bundleName);
            if (bundle == null)
            {
                return null;
            }
            return bundle.LoadAsset<T>(assetName);
        }
    }
}
