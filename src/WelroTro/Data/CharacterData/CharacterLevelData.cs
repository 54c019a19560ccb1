/*
 * Holds one level row: id, level, a type tag copied into each goods entry, and goods built by
 * pairing goods_[i] with goodsParams_[i]. Both level loaders check that the two arrays have equal
 * length before calling the constructor.
 */
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData {
    public class CharacterLevelData {
        public int id;
        public int level;
        public int type;
        public IList<CharacterLevelOrGrowDataGoods> goodsList = new List<CharacterLevelOrGrowDataGoods>();

        public CharacterLevelData(int id_, int level_, string[] goods_, string[] goodsParams_, int _type) {
            id = id_;
            level = level_;
            type = _type;
            for (int loop = 0; loop < goods_.Length; loop++) {
                CharacterLevelOrGrowDataGoods goods = new CharacterLevelOrGrowDataGoods(int.Parse(goods_[loop]), int.Parse(goodsParams_[loop]), _type);
                goodsList.Add(goods);
            }
        }
    }
}
