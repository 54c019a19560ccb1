/*
 * One prop's row of the prop table. PropDataList fills every field from the CSV except
 * Item_Skill_SpecialData, which it always sets to a new BlockSpecial.
 */
namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// One prop (item) row of Prop_Data.csv.
    /// </summary>
    public class PropData
    {
        public enum PropID
        {
            ID_None = 0
        }

        public int Item_ID;
        public string Item_Name;
        public string Item_Description;
        public string Item_IconFileName;
        public int Item_Skill_ID;
        public int Item_Skill_Value;
        public BlockSpecial Item_Skill_SpecialData;
        public int Item_Unlock_Level;
    }
}
