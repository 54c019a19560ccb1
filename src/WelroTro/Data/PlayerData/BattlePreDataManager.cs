/*
 * An eagerly created shared holder. GetBattlePreList hands out the live list itself, so a change
 * made by any caller is seen by all.
 */
using System.Collections.Generic;

namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// The items picked before the battle.
    /// </summary>
    public class BattlePreDataManager
    {
        public static BattlePreDataManager Instance = new BattlePreDataManager();

        private List<BattlePreData> battlePreList = new List<BattlePreData>();

        public List<BattlePreData> GetBattlePreList()
        {
            return battlePreList;
        }
    }
}
