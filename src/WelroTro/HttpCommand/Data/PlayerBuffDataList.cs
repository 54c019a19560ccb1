/*
 * Keeps the player's buffs in a single shared instance created eagerly. It fills the list from a
 * WelrotroByte stream holding a count followed by that many PlayerBuffData records, and finds a
 * buff by its player-side ID.
 */
using System.Collections.Generic;

namespace WelroTro.HttpCommand.Data
{
    public class PlayerBuffDataList
    {

        public PlayerBuffDataList()
        {
        }


        private static PlayerBuffDataList _instance = new PlayerBuffDataList();
        public static PlayerBuffDataList GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// InitBuffData and GetBuffData both use this list as it is, so it must be assigned before
        /// either one is called.
        /// </summary>
        public IList<PlayerBuffData> list;

        /// <summary>
        /// 初始化buff数据
        /// welrotroByte中数据包括：buff.size(),buff*size.
        /// </summary>
        /// <param name="welrotroByte"></param>
        /// <returns></returns>
        public bool InitBuffData(WelrotroByte welrotroByte)
        {
            int dataSize = welrotroByte.ReadInt();
            // A count of zero or less reads nothing more and returns false. Records are appended,
            // so a second call keeps the earlier ones.
            if (dataSize <= 0)
            {
                return false;
            }

            for (int index = 0; index < dataSize; index++)
            {
                PlayerBuffData data = new PlayerBuffData();
                data.InitWithByte(welrotroByte);
                list.Add(data);
            }

            return true;
        }

        /// <summary>
        /// 根据BUFFID　获取玩家buff数据。
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public PlayerBuffData GetBuffData(int ID)
        {
            // Matches on the player-side ID, not on BuffDataID.
            for (int index = 0; index < list.Count; index++)
            {
                PlayerBuffData data = list[index];
                if (data.ID == ID)
                {
                    return data;
                }
            }
            return null;
        }
    }
}
