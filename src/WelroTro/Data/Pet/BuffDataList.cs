/*
 * Loads the buff table through a static field initializer, so it is read once when the type is
 * first used, and finds buffs by id. Data rows start at the third line, and each needs six ';'
 * fields, with an integer id and an integer type key.
 */
using System;
using System.Collections;

namespace WelroTro.Data.Pet
{
    public class BuffDataList
    {
        public BuffDataList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        /// <summary>
        /// Created eagerly, unlike the character tables, which load on their first access.
        /// </summary>
        private static BuffDataList _instance = new BuffDataList();
        public static BuffDataList GetInstance()
        {
            return _instance;
        }

        public ArrayList BuffList;
        private string CSVName = "buff.csv";

        //初始化数据.
        public void InitData(string data)
        {
            // An empty file leaves BuffList null.
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("LimetedTimeDataList InitData : Data initialization failed!");
                return;
            }

            BuffList = new ArrayList();

            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] allLineString = data.Split('\r');
            // Starting at index 2 skips two header lines. Every later line must hold a valid row,
            // because lines are parsed without a blank check.
            for (int loop = 2; loop < allLineString.Length; loop++)
            {
                BuffData buffData = new BuffData();
                string line = allLineString[loop];
                string[] fields = line.Split(';');
                buffData.Buff_Id = int.Parse(fields[0]);
                buffData.Buff_Type = fields[1];
                buffData.Buff_Type_key = int.Parse(fields[2]);
                buffData.Buff_Time = fields[3];
                buffData.Buff_Name = fields[4];
                buffData.Buff_Description = fields[5];

                BuffList.Add(buffData);
            }

            WelrotroLog.Debug("LimetedTimeDataList InitData Sucess");
        }

        /// <summary>
        /// 根据buff id 获取buff数据.
        /// </summary>
        /// <param name="buffID"> buff id.</param>
        /// <returns></returns>
        public BuffData GetBuffData(int buffID)
        {
            // Returns the first buff with the id, or null.
            for (int loop = 0; loop < BuffList.Count; loop++)
            {
                BuffData buffData = (BuffData) BuffList[loop];
                if (buffData.Buff_Id == buffID)
                {
                    return buffData;
                }
            }

            return null;
        }
    }
}
