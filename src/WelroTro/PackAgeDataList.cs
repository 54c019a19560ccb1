using System.Collections;

namespace WelroTro
{
    /// <summary>
    /// The asset bundles of the package as the version list names them (its "assetbundle" rows). Each
    /// GetInstance reads them again, so the list taken before an update can be compared with the one after.
    /// </summary>
    public class PackAgeDataList
    {
        private static PackAgeDataList _instance;

        public static PackAgeDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PackAgeDataList();
            }
            _instance.packAgeDataList = new ArrayList();
            foreach (WelrotroVersionData data in WelrotroVersionDataList.GetInstance().oldVersionData)
            {
                if (data.fileType == WelrotroVersionData.VESION_FILE_TYPE.ASSET)
                {
                    _instance.packAgeDataList.Add(data);
                }
            }
            return _instance;
        }

        public ArrayList packAgeDataList = new ArrayList();
    }
}
