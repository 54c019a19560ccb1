/*
 * Keeps the player's language in a static property backed by saved settings under
 * "SETING_LANGUGE". The getter reads the store only while the cached value is LangugeNone, and the
 * setter updates the cache and writes it back.
 */
namespace WelroTro.Data.PlayerData
{
    // 玩家语言
    public class LangugeData
    {
        public enum LangugeType
        {
            LangugeCN = 0,      // 简体中文
            LangugeEN = 1,
            LangugeNone = 2,
        };

        static LangugeType langugeType_ = LangugeType.LangugeNone;
        public static LangugeType langugeType
        {
            set
            {
                langugeType_ = value;
                WelrotroSave.SetInt("SETING_LANGUGE", (int)langugeType_, true);
            }
            get
            {
                if (langugeType_ == LangugeType.LangugeNone)
                {
                    langugeType_ = (LangugeType)WelrotroSave.GetInt("SETING_LANGUGE");
                }

                return langugeType_;
            }
        }
    }
}
