/*
 * Loads the monster display table into a lazily created singleton list. Each non-blank row after
 * the header becomes a MosterShowData holding an ID, a name and an x and y position.
 * GetMosterForID then scans that list in file order.
 */
using System.Collections;

namespace WelroTro.Data.Level
{
    /// <summary>
    /// Loads Monsters_Show_Data.csv once: ID; name; x; y.
    /// </summary>
    public class MosterShowDataList
    {
        public ArrayList mosterShowList;

        private string CSVName = "Monsters_Show_Data.csv";

        public MosterShowDataList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static MosterShowDataList _instance = null;

        public static MosterShowDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new MosterShowDataList();
            }
            return _instance;
        }

        private void InitData(string data)
        {
            // The list is created before the empty check, so a failed load leaves an empty list,
            // never null.
            mosterShowList = new ArrayList();

            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("MosterShowDataList  InitData : Data initialization failed!");
                return;
            }

            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] elements = data.Split('\r');

            for (int i = 1; i < elements.Length; i++)
            {
                if (elements[i].Equals(string.Empty))
                {
                    continue;
                }
                // Each row needs at least four ';'-separated fields with a numeric ID; otherwise
                // the parsing below throws and the load stops.
                string[] contens = elements[i].Split(';');

                MosterShowData showData = new MosterShowData();
                showData.ID = int.Parse(contens[0]);
                showData.name = contens[1];
                // The invariant culture keeps a value such as "1.5" reading the same whatever the
                // device's locale.
                showData.x = float.Parse(contens[2], System.Globalization.CultureInfo.InvariantCulture);
                showData.y = float.Parse(contens[3], System.Globalization.CultureInfo.InvariantCulture);
                mosterShowList.Add(showData);
            }
        }

        /// <summary>
        /// Looks a monster up by its icon ID written as text; null when unknown.
        /// </summary>
        public MosterShowData GetMosterForID(string mosterID)
        {
            for (int i = 0; i < mosterShowList.Count; i++)
            {
                MosterShowData showData = (MosterShowData)mosterShowList[i];
                // The match is on the ID's plain decimal text, so "7" finds ID 7, but "07" or " 7"
                // does not.
                if (showData.ID.ToString() == mosterID)
                {
                    return showData;
                }
            }
            return null;
        }
    }
}
