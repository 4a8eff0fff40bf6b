/*
 * Wraps one shop item's saved record together with its shop configuration and its item
 * configuration, and exposes them through read-only properties. Items are ordered by the
 * configuration's fixed position.
 */
using System;

namespace GameCore
{
    public class CShopGoods
    {
        public CShopGoods(ShopGoodsData stShopGoodsData, SShopGoodsConf stShopGoodsConf, ItemConf stItemConf)
        {
            m_stShopGoodsData = stShopGoodsData;
            m_stShopGoodsConf = stShopGoodsConf;
            m_stItemConf      = stItemConf;
        }
        ~CShopGoods()
        {

        }

        //排序规则
        public int CompareTo(object obj)
        {
            try
            {
                // Null, or an object of another type, becomes null here, so reading its
                // configuration throws. The catch below rethrows that as a plain Exception with
                // only the original message.
                CShopGoods stTemp = obj as CShopGoods;
                // The order is ascending by m_btFixPosition. For example, position 3 against 5
                // returns -1, 5 against 3 returns 1, and equal positions return 0.
                if (m_stShopGoodsConf.m_btFixPosition > stTemp.m_stShopGoodsConf.m_btFixPosition)
                {
                    return 1;
                }
                else if (m_stShopGoodsConf.m_btFixPosition < stTemp.m_stShopGoodsConf.m_btFixPosition)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public uint GoodsID { get { return m_stShopGoodsData.m_wGoodsID; } }
        public ushort ItemCount { get { return m_stShopGoodsData.m_wItemCount; } }
        public ushort BuyCount { get { return m_stShopGoodsData.m_wBuyCount; } }
        public SShopGoodsConf ShopGoodsConf { get { return m_stShopGoodsConf; } }
        public ItemConf ItemConf { get { return m_stItemConf; } }

        ShopGoodsData m_stShopGoodsData;
        SShopGoodsConf m_stShopGoodsConf;
        ItemConf m_stItemConf; 

    }
}
