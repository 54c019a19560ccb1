namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// An item taken into the next battle and how many.
    /// </summary>
    public class BattlePreData
    {
        public int ItemId;
        public int Num;
    }
}
