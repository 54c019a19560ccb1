using System;
using System.Collections;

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

        public void CompareAssetsData()
        {
            throw new NotImplementedException();
        }
    }
}
