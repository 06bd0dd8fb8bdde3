/*
 * Reads and updates the player's bag data, which Init hands over. Items are grouped first by
 * EItemType and then keyed by item ID. The item type is resolved through the core's item table.
 * Change notifications apply their additions first and their deletions after. Init must run before
 * any other method, because all of them read m_oItemBagDBData and most also use m_pCore.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CItemBag
    {
        /// <summary>
        /// Every update below edits the dictionaries reached through this object, so the caller
        /// that passed it to Init sees the changes.
        /// </summary>
        ItemBagDBData m_oItemBagDBData;

        CCore m_pCore;
        public CItemBag()
        {
        }
        ~CItemBag()
        {
        }
        public bool Init(ItemBagDBData stItemBagData, CCore pCore)
        {
            m_pCore = pCore;
            m_oItemBagDBData = stItemBagData;
            return true;
        }

        //更新背包
        public bool UpdateItemBag(EItemType m_eItemType, ItemReqRes stItemBagRes)
        {
            // Replaces the whole per-type table with the one from the response. If the type was
            // absent, it is added.
            m_oItemBagDBData.m_oItemTypes[m_eItemType] = stItemBagRes.m_oItemTypeDBData;
            return true;
        }

        //显示背包
        private List<CItem> GetItemListByTypeToShow(EItemType eItemType)
        {
            // Returns null, not an empty list, when the type has no table. Items whose
            // configuration lookup fails are left out of the list.
            if (!m_oItemBagDBData.m_oItemTypes.ContainsKey(eItemType))
                return null;
            ItemTypeDBData oItemTypeDBData = m_oItemBagDBData.m_oItemTypes[eItemType];
            List<CItem> lstItemToShow = new List<CItem>();
            foreach (KeyValuePair<UInt32, ItemDBData> item in oItemTypeDBData.m_oItems)
            {
                CItem oItem = new CItem(m_pCore);
                if (!oItem.Init(item.Value))
                    continue;
                lstItemToShow.Add(oItem);
            }
            return lstItemToShow;
        }

        //获得某一个物品的数量
        public UInt32 GetItemCount(EItemType eItemType, UInt32 dwItemID)
        {
            ItemDBData oItemDBData = GetItemDBData(eItemType, dwItemID);
            if (null == oItemDBData)
            {
                return 0;
            }
            return oItemDBData.m_dwItemNum;
        }

        /// <summary>
        /// Finds the item's type from its configuration first. An ID with no configuration counts
        /// as 0.
        /// </summary>
        public UInt32 GetItemCount(UInt32 dwItemID)
        {
            ItemConf oItemConf = m_pCore.ItemTableMgr.GetItem(dwItemID);
            if (null == oItemConf)
            {
                return 0;
            }
            return GetItemCount(oItemConf.m_eItemType, dwItemID);
        }
        //获得某个物品
        public ItemDBData GetItemDBData(EItemType eType, UInt32 dwItemID)
        {
            ItemTypeDBData dbData = GetItemTypeDBData(eType);
            if (dbData == null)
                return null;
            if (dbData.m_oItems.ContainsKey(dwItemID))
            {
                return dbData.m_oItems[dwItemID];
            }
            return null;
        }

        //获得某个类型包
        public ItemTypeDBData GetItemTypeDBData(EItemType eType)
        {
            if (m_oItemBagDBData.m_oItemTypes.ContainsKey(eType))
            {
                return m_oItemBagDBData.m_oItemTypes[eType];
            }
            return null;
        }

        /// <summary>
        /// Returns false only when the item has no known type. A delta of 0 changes nothing and
        /// returns true. A missing type table or item entry is created, and a new entry starts with
        /// the delta as its count.
        /// </summary>
        private bool _AddItem(UInt32 dwItemID, UInt16 wItemDelta)
        {
            if (0 == wItemDelta)
                return true;

            EItemType eItemType = m_pCore.ItemTableMgr.GetItemTypeByItemID(dwItemID);
            if (EItemType.ITEMTYPE_NONE == eItemType)
                return false;
            ItemTypeDBData itemTypeDBData;
            ItemDBData itemDBData;
            if (m_oItemBagDBData.m_oItemTypes.ContainsKey(eItemType))
            {
                itemTypeDBData = m_oItemBagDBData.m_oItemTypes[eItemType];
            }
            else
            {
                itemTypeDBData = new ItemTypeDBData();
                m_oItemBagDBData.m_oItemTypes[eItemType] = itemTypeDBData;
            }
            if (itemTypeDBData.m_oItems.ContainsKey(dwItemID))
            {
                itemDBData = itemTypeDBData.m_oItems[dwItemID];
            }
            else
            {
                itemDBData = new ItemDBData();
                itemDBData.m_dwItemID = dwItemID;
                itemDBData.m_dwItemNum = wItemDelta;
                itemTypeDBData.m_oItems[dwItemID] = itemDBData;
                return true;
            }
            // If the sum is not below uint.MaxValue, the count is set to uint.MaxValue instead.
            if (itemDBData.m_dwItemNum + wItemDelta < uint.MaxValue)
            {
                itemDBData.m_dwItemNum += wItemDelta;
            }
            else
            {
                itemDBData.m_dwItemNum = uint.MaxValue;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the type is unknown or the item is not in the bag. Subtracting the
        /// whole count or more removes the item entry, but the type table stays even if it becomes
        /// empty. For example, count 5 with delta 3 leaves 2, and with delta 5 or 7 the entry is
        /// removed.
        /// </summary>
        private bool _DelItem(UInt32 dwItemID, UInt16 wItemDelta)
        {
            if (0 == wItemDelta)
                return true;
            EItemType eItemType = m_pCore.ItemTableMgr.GetItemTypeByItemID(dwItemID);
            if (EItemType.ITEMTYPE_NONE == eItemType)
                return false;
            if (!m_oItemBagDBData.m_oItemTypes.ContainsKey(eItemType))
                return false;
            ItemTypeDBData itemTypeDBData = m_oItemBagDBData.m_oItemTypes[eItemType];
            if (!itemTypeDBData.m_oItems.ContainsKey(dwItemID))
                return false;
            ItemDBData itemDBData = m_oItemBagDBData.m_oItemTypes[eItemType].m_oItems[dwItemID];
            if (itemDBData.m_dwItemNum > wItemDelta)
            {
                itemDBData.m_dwItemNum -= wItemDelta;
            }
            else
            {
                itemDBData.m_dwItemNum = 0;
                itemTypeDBData.m_oItems.Remove(dwItemID);
            }
            return true;
        }

        //背包变化
        public void OnItemBagChange(PtcG2CNtf_ItemChange stItemChangeNtf)
        {
            // The boolean results are ignored, so entries for unknown items or items not in the
            // bag are skipped without notice.
            for (int i = 0; i < stItemChangeNtf.m_oItemAdd.Count; ++i)
            {
                _AddItem(stItemChangeNtf.m_oItemAdd[i].m_dwItemID, stItemChangeNtf.m_oItemAdd[i].m_wItemDelta);
            }
            for (int i = 0; i < stItemChangeNtf.m_oItemDel.Count; ++i)
            {
                _DelItem(stItemChangeNtf.m_oItemDel[i].m_dwItemID, stItemChangeNtf.m_oItemDel[i].m_wItemDelta);
            }
        }

    }//end class
}
