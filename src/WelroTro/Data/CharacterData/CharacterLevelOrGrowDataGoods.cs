/*
 * Holds one cost entry: the type, cast from a raw int to LinesDefine.CURRENCY_TYPE, its count, and
 * costType (1 or 2 from the level tables, 3 from the grow table).
 */
using UnityEngine;

namespace WelroTro.Data.CharacterData {
    public class CharacterLevelOrGrowDataGoods {
        public LinesDefine.CURRENCY_TYPE type;
        public int count;
        public int costType;

        public CharacterLevelOrGrowDataGoods(int type_, int count_, int _costType) {
            type = (LinesDefine.CURRENCY_TYPE)type_;
            count = count_;
            costType = _costType;
        }
    }
}
