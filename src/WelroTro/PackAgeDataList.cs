using System.Collections;

namespace WelroTro
{
    /// <summary>
    /// Assets that came with the installed package.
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
            return _instance;
        }

        public ArrayList packAgeDataList = new ArrayList();
    }
}
