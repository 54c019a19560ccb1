using UnityEngine;

using WelroTro.Data.PlayerData;

namespace WelroTro.Data.Level
{
	/// <summary>
	/// One row of LevelScoreAndDrops.csv: score cap, reward strings and extras for a level.
	/// </summary>
	public class LevelScoreAndDropsData
	{
		public enum LevelType{
			Type_NormalLevel = 1,
			Type_CopyLevel = 2,
		}
		
		/// <summary>
		/// 根据奖励类型获取对应的字段
		/// </summary>
		public enum RewardType
		{
			/// <summary>
			/// Used to choose which reward field to read, as its own comment says.
			/// </summary>
			Type_NormalWin = 0,
			Type_FristThreeStar = 1,
			Type_Fail = 2
		}
		
		//关卡ID
		public int levelId;
		
		//类型 1普通关卡 2副本
		public LevelType levelType;
		
		//最大分数
		public int maxScore;
		
		//步数分数
		public int stepSCore = 5000;

		//通关奖励类型 物品以"|"分割物品ID，衣服以"*"，金币"G"，特殊"X"(U是扫地机器人，S双倍积分卡,X是好友赠送的能量)
		//像这样 "U|056*I|S|P|X X"  特殊的最后加空格
		public string normalWinEnum;
		/// <summary>
		/// Each "...Count" string is read together with the reward string before it, one count per
		/// item.
		/// </summary>
		public string normalWinEnumRewardsCount;

		//额外奖励类型 物品以"|"分割物品ID，衣服以"*"，金币"G"，特殊"X"(U是扫地机器人，S双倍积分卡,X是好友赠送的能量)
		//像这样 "U|056*I|S|P|X X"  特殊的最后加空格
		public string ExtrasWinEnum;
		public string ExtrasWinEnumRewardsCount;
		
		//三星到达奖励类型   物品以"|"分割物品ID，衣服以"*"，金币"G"，特殊"X"(U是扫地机器人，S双倍积分卡,X是好友赠送的能量)
		//像这样 "U|056*I|S|P|X X"  特殊的最后加空格
		public string firstThreeStarEnum;
		public string firstThreeStarRewardsCount;
		
		//失败奖励类型  物品以"|"分割物品ID，衣服以"*"，金币"G"，特殊"X"(U是扫地机器人，S双倍积分卡,X是好友赠送的能量)
		//像这样 "U|056*I|S|P|X X"  特殊的最后加空格
		public string failureEnum;
		public string failureRewardsCount;
	
		//战斗前道具
		public string battlePreItem;
		
		//角色ID
		public int roleId;

		//看到关卡部分的额外奖励ID
		public string caidanhua;
		public string caidanImage;
		/// <summary>
		/// Read from column 14 of the row.
		/// </summary>
		public int addenergy;
	}
}
