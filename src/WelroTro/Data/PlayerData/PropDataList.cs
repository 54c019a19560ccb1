/*
 * Parses the prop table into a lazily created singleton list of PropData, one for each non-blank
 * row after the header. GetPropdata returns the first prop with a given Item_ID, or null. Rows are
 * split on ';' and read by position, so the column order in the file must match the parsing order.
 */
using UnityEngine;
using System.Collections;

namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// Prop table: Item_ID; Item_Name; Item_Description; Item_IconFileName; Item_Skill_ID;
    /// Item_Skill_Value; Item_Unlock_Level.
    /// </summary>
    public class PropDataList
    {
        public ArrayList Proplist;

        private string CSVName = "Prop_Data.csv";

        private PropDataList()
        {
            // The list is created before loading, so a missing or empty file leaves an empty list
            // that lookups can still scan.
            Proplist = new ArrayList();

            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static PropDataList _instace = null;

        public static PropDataList GetInstance()
        {
            if (_instace == null)
            {
                _instace = new PropDataList();
            }

            return _instace;
        }

        //初始化数据
        private void InitData(string data)
        {
            if (data.Equals(string.Empty))
            {
                Debug.Log("PropDataList InitData : Data initialization failed!");
                return;
            }

            // Line endings are brought to \r before splitting, so \r\n and \n files give the same
            // rows.
            data = data.Replace("\r\n", "\r");

            data = data.Replace("\n", "\r");

            string[] elements = data.Split('\r');

            PropData prop;

            //第一行是注释，所以要从1开始
            for (int i = 1; i < elements.Length; i++)
            {
                if (elements[i].Equals(string.Empty))
                {
                    continue;
                }

                prop = new PropData();

                string[] contens = elements[i].Split(';');

                // Each row needs at least seven fields whose numeric columns parse as integers;
                // otherwise parsing throws and the load stops.
                prop.Item_ID = int.Parse(contens[0]);
                prop.Item_Name = contens[1];
                prop.Item_Description = contens[2];
                prop.Item_IconFileName = contens[3];
                prop.Item_Skill_ID = int.Parse(contens[4]);
                prop.Item_Skill_Value = int.Parse(contens[5]);
                prop.Item_Unlock_Level = int.Parse(contens[6]);
                prop.Item_Skill_SpecialData = new BlockSpecial();

                Proplist.Add(prop);
            }
        }

        /// <summary>
        /// 根据道具ID获取道具数据
        /// </summary>
        public PropData GetPropdata(int propID)
        {
            PropData prop;

            for (int i = 0; i < Proplist.Count; i++)
            {
                prop = (PropData)Proplist[i];

                if (prop.Item_ID == propID)
                {
                    return prop;
                }
            }
            return null;
        }
    }
}
