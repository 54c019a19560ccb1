/*
 * Holds one buff owned by the player: its own ID, the id of its buff table row, and the time it
 * was obtained, kept as text. It converts to and from a comma-separated save string,
 * ID,BuffDataID,BuffGetTime, and a WelrotroByte stream written and read in the order int, int,
 * string. GetBuffData looks up the matching table row through BuffDataList.
 */
using System;
using WelroTro.Data.Pet;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    ///  用于在客户端本地保存加速Buffer的数据结构。
    /// </summary>
    public class PlayerBuffData
    {
        public int ID;
        public int BuffDataID;
        public string BuffGetTime;

        public PlayerBuffData()
        {
        }

        /// <summary>
        /// 获取本类存储用字符串.
        /// </summary>
        /// <returns></returns>
        public String GetSaveString()
        {
            // For example, ID 4, BuffDataID 12 and time T give "4,12,T". DataFromString reads back
            // exactly three fields, so BuffGetTime must not contain a comma.
            String saveString = string.Empty
                                + ID + "," + BuffDataID + "," + BuffGetTime;
            return saveString;
        }

        /// <summary>
        /// 获取发送用二进制流.
        /// </summary>
        /// <param name="byteData"></param>
        public void GetByteData(WelrotroByte byteData)
        {
            // The write order must match the read order in InitWithByte.
            byteData.WriteInt(ID);
            byteData.WriteInt(BuffDataID);
            byteData.WriteString(BuffGetTime);
        }

        /// <summary>
        /// 根据二进制流初始化.
        /// </summary>
        /// <param name="byteData"></param>
        public void InitWithByte(WelrotroByte byteData)
        {
            ID = byteData.ReadInt();
            BuffDataID = byteData.ReadInt();
            BuffGetTime = byteData.ReadString();
        }

        /// <summary>
        /// 获取对应buff数据.
        /// </summary>
        /// <returns></returns>
        public BuffData GetBuffData()
        {
            return BuffDataList.GetInstance().GetBuffData(BuffDataID);
        }

        /// <summary>
        /// Inverse of GetSaveString. It returns null for null or empty input, and int.Parse throws
        /// if either of the first two fields is not an integer.
        /// </summary>
        public static PlayerBuffData DataFromString(string dataString)
        {
            if (dataString == null || dataString.Equals(string.Empty))
            {
                return null;
            }

            string[] stringArray = dataString.Split(',');
            int index = 0;
            PlayerBuffData data = new PlayerBuffData
            {
                ID = int.Parse(stringArray[index++]),
                BuffDataID = int.Parse(stringArray[index++]),
                BuffGetTime = stringArray[index++],
            };

            return data;
        }
    }
}
