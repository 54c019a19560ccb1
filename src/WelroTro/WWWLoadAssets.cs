using System.Collections;
using System.IO;
using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Asset lists before and after a hot update.
    /// </summary>
    public class WWWLoadAssets
    {
        private static WWWLoadAssets _instance;

        public static WWWLoadAssets GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WWWLoadAssets();
            }
            return _instance;
        }

        public ArrayList nowGameAssetsData;
        public ArrayList newGameAssetsData;

        /// <summary>
        /// A bundle that is new or has another version after the update is dropped from the loaded bundles
        /// and from the download cache, so its next use fetches the new copy.
        /// </summary>
        public void CompareAssetsData()
        {
            foreach (WelrotroVersionData data in newGameAssetsData)
            {
                bool same = false;
                foreach (WelrotroVersionData now in nowGameAssetsData)
                {
                    same |= now.fileName == data.fileName && now.version == data.version;
                }
                if (!same)
                {
                    AssetResources.instance.bundleFiles.Remove(data.fileName);
                    string file = Path.Combine(Application.persistentDataPath, "AssetBundles", data.fileName + ".unity3d");
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
            }
            nowGameAssetsData = newGameAssetsData;
        }
    }
}
