/*
 * Builds reverse lookups from the configuration tables during Init. It maps each item ID to the
 * map IDs that can drop it, joining item to drop ID to map through each map's main drop. It maps
 * each item ID to the shop types that sell it at a fixed position, leaving out theme shops. It
 * also collects the IDs listed in all soul box day-hot lists. Item configuration queries go
 * straight to the base item table. Init must run before any lookup, because it sets m_pCore and
 * fills every dictionary.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class ItemTable
    {
        CCore m_pCore;
        //掉落物品到地图
        Dictionary<UInt32, ItemConf> m_oMapItems = new Dictionary<uint, ItemConf>();
        /// <summary>
        /// Item ID to map IDs, filled by Init. Entries are not deduplicated, so a map repeats when
        /// several of the item's drop entries lead to it.
        /// </summary>
        Dictionary<UInt32, List<UInt16>> m_oItem2MapID = new Dictionary<uint, List<UInt16>>();
        /// <summary>
        /// Item ID to shop type IDs. Each shop type is added at most once per item.
        /// </summary>
        Dictionary<UInt32, List<UInt16>> m_oItem2ShopID = new Dictionary<uint, List<UInt16>>();

        List<UInt32> m_oSoulBoxID = new List<uint>();

        public ItemTable()
        {

        }
        //载入物品表 + 物品掉落表
        public bool Init(CCore pCore)
        {
            m_pCore = pCore;

            //掉落物品 + 掉题表
            Dictionary<UInt32, List<UInt16>> oItem2Drops = new Dictionary<uint, List<ushort>>();
            SortedDictionary<UInt16, DropConf> oDrops = m_pCore.TableMgr.DropTable.GetAllDropConf();
            foreach (KeyValuePair<UInt16, DropConf> item in oDrops)
            {
                // Not every map would drop reward so we must filter.
                if (0 == item.Key)
                {
                    continue;
                }
                // An item listed in several drops, or twice in one drop, collects the drop ID once
                // per listing.
                for (int i = 0; i < item.Value.m_oVecDropsItem.Count; ++i)
                {
                    if (!oItem2Drops.ContainsKey(item.Value.m_oVecDropsItem[i].m_dwItemID))
                    {
                        oItem2Drops.Add(item.Value.m_oVecDropsItem[i].m_dwItemID, new List<UInt16>());
                    }
                    oItem2Drops[item.Value.m_oVecDropsItem[i].m_dwItemID].Add(item.Key);
                }
            }

            //掉落表+地图
            Dictionary<UInt16, List<UInt16>> oDrops2Map = new Dictionary<UInt16, List<UInt16>>();

            SortedDictionary<UInt16, MapCfg> oMaps = m_pCore.TableMgr.MapCfgTable.GetAllMapCfg();
            foreach (KeyValuePair<UInt16, MapCfg> item in oMaps)
            {
                // Only each map's main drop ID joins the lookup. Maps whose main drop is 0 are
                // left out.
                if (0 == item.Value.m_wMainDropID)
                {
                    continue;
                }
                if (!oDrops2Map.ContainsKey(item.Value.m_wMainDropID))
                {
                    oDrops2Map.Add(item.Value.m_wMainDropID, new List<UInt16>());
                }
                oDrops2Map[item.Value.m_wMainDropID].Add(item.Key);
            }

            //掉落物品+地图
            foreach (KeyValuePair<UInt32, List<UInt16>> item in oItem2Drops)
            {
                // Every dropped item gets an entry, even one whose drops no map uses; that item
                // gets an empty list. For example, item 1001 in drops 3 and 7, where maps 10 and
                // 12 use drop 3 and no map uses drop 7, gives 1001 mapped to [10, 12].
                if (!m_oItem2MapID.ContainsKey(item.Key))
                {
                    m_oItem2MapID.Add(item.Key, new List<UInt16>());
                }
                for (int i = 0; i < item.Value.Count; ++i)
                {
                    if (oDrops2Map.ContainsKey(item.Value[i]))
                    {
                        List<UInt16> lstMapID = oDrops2Map[item.Value[i]];
                        for (int k = 0; k < lstMapID.Count; ++k)
                        {
                            m_oItem2MapID[item.Key].Add(lstMapID[k]);
                        }
                    }
                }
            }

            //载入商店物品表
            SortedDictionary<UInt16, SShopTypeConf> oShops = m_pCore.TableMgr.ShopTable.GetAllSShopTypeConf();
            SortedDictionary<UInt16, SShopGoodsConf> oShopGoods = m_pCore.TableMgr.ShopGoodsTable.GetAllSShopGoodsConf();
            foreach (KeyValuePair<UInt16, SShopGoodsConf> item in oShopGoods)
            {
                // Only goods with a positive fixed position are indexed. The oShops indexer throws
                // KeyNotFoundException if a goods row names a shop type that is missing from the
                // shop table.
                if (item.Value.m_btFixPosition > 0 && !oShops[item.Value.m_wShopTypeID].m_bIsThemeShop)
                {
                    if (m_oItem2ShopID.ContainsKey(item.Value.m_dwItemID))
                    {
                        if (!m_oItem2ShopID[item.Value.m_dwItemID].Contains(item.Value.m_wShopTypeID))
                        {
                            m_oItem2ShopID[item.Value.m_dwItemID].Add(item.Value.m_wShopTypeID);
                        }
                    }
                    else
                    {
                        m_oItem2ShopID.Add(item.Value.m_dwItemID, new List<UInt16>() { item.Value.m_wShopTypeID });
                    }
                }
            }

            //载入魂匣控制
            SortedDictionary<string, SoulBoxConf> oSoulBox = m_pCore.TableMgr.SoulBoxTable.GetAllSoulBoxConf();
            // Merges the IDs from every soul box day-hot list into one list without duplicates.
            // DropInSoulBox tests membership with a linear Contains.
            foreach (KeyValuePair<string, SoulBoxConf> item in oSoulBox)
            {
                foreach (UInt32 i in item.Value.m_oDayHot)
                {
                    if (!m_oSoulBoxID.Contains(i))
                    {
                        m_oSoulBoxID.Add(i);
                    }
                }
            }

            return true;
        }

        //得到道具的类型
        public EItemType GetItemTypeByItemID(UInt32 dwItemID)
        {
            // Unknown IDs map to ITEMTYPE_NONE, which the bag's add and delete methods treat as
            // failure.
            ItemConf oItemConf = GetItem(dwItemID);
            if (null != oItemConf)
                return oItemConf.m_eItemType;
            return EItemType.ITEMTYPE_NONE;
        }
        //得到道具
        public ItemConf GetItem(UInt32 dwItemID)
        {
            return m_pCore.TableMgr.BaseItemTable.GetItemConf(dwItemID);
        }

        //获得道具掉落地图
        public List<UInt16> GetMapsByItemID(UInt32 dwItemID)
        {
            // Returns the stored list itself, so a caller that edits it changes the lookup. An
            // unknown ID gets a new empty list.
            if (m_oItem2MapID.ContainsKey(dwItemID))
            {
                return m_oItem2MapID[dwItemID];
            }
            return new List<UInt16>();
        }

        //获得道具掉落商店
        public List<UInt16> GetShopsByItemID(UInt32 dwItemID)
        {
            // Same contract as GetMapsByItemID: the stored list for a known ID, and a fresh empty
            // list otherwise.
            if (m_oItem2ShopID.ContainsKey(dwItemID))
            {
                return m_oItem2ShopID[dwItemID];
            }
            return new List<UInt16>();
        }

        public bool DropInSoulBox(UInt32 fragmentID)
        {
            return m_oSoulBoxID.Contains(fragmentID);
        }
    }//end class
}
