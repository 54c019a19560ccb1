namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// A prop taken into battle.
    /// </summary>
    public class PropBattleData
    {
        public PropData ItemData;
    }
}
