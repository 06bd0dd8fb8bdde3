/*
 * Wraps one shop entry by pairing its data record with its shop configuration and item
 * configuration, all three passed in at construction and never replaced. The getters return the
 * data record's fields and the two configuration objects unchanged.
 */
using System;
using core.message;

namespace GameCore
{
    public class CShopGoods
    {
        private ShopGoodsData m_stShopGoodsData;
        private SShopGoodsConf m_stShopGoodsConf;
        private ItemConf m_stItemConf;

        public CShopGoods(ShopGoodsData stShopGoodsData, SShopGoodsConf stShopGoodsConf, ItemConf stItemConf)
        {
            m_stShopGoodsData = stShopGoodsData;
            m_stShopGoodsConf = stShopGoodsConf;
            m_stItemConf = stItemConf;
        }

        ~CShopGoods()
        {
        }

        /// <summary>
        /// Orders by the configuration's m_btFixPosition. It returns 0 when this entry's value is
        /// larger than the other's and 1 otherwise, so equal positions also give 1. Any exception
        /// inside is rethrown as a plain Exception carrying the same message.
        /// </summary>
        public int CompareTo(object obj)
        {
            try
            {
                CShopGoods oShopGoods = obj as CShopGoods;
                if (m_stShopGoodsConf.m_btFixPosition > oShopGoods.m_stShopGoodsConf.m_btFixPosition)
                    return 0;
                else
                    return 1;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        public uint GoodsID
        {
            get { return m_stShopGoodsData.m_wGoodsID; }
        }

        public UInt16 ItemCount
        {
            get { return m_stShopGoodsData.m_wItemCount; }
        }

        public UInt16 BuyCount
        {
            get { return m_stShopGoodsData.m_wBuyCount; }
        }

        public SShopGoodsConf ShopGoodsConf
        {
            get { return m_stShopGoodsConf; }
        }

        public ItemConf ItemConf
        {
            get { return m_stItemConf; }
        }
    }
}
