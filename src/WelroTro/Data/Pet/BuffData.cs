/*
 * Holds one buff table row; only the id and type key are numeric.
 */
namespace WelroTro.Data.Pet
{
    public class BuffData
    {
        public int Buff_Id;
        public string Buff_Type;
        public int Buff_Type_key;
        public string Buff_Time;
        public string Buff_Name;
        public string Buff_Description;
    }
}
