namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// Where an in-battle item comes from: the pre-battle pick, a timed grant or the owned stock.
    /// </summary>
    public enum BattleItemSign
    {
        BattleBefore,
        BattleTime,
        BattleForever
    }
}
