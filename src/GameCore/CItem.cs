/*
 * Wraps one item's ID and count and, on Init, looks up its configuration in the core's item table.
 * Init fails when the table has no configuration for the ID.
 */
using System;

namespace GameCore
{
    class CItem
    {
        CCore m_pCore;
        public UInt32 m_dwItemID;
        public UInt32 m_dwItemNum;
        ItemConf m_oItemConf;

        public CItem(CCore pCore)
        {
            m_pCore = pCore;
        }
        ~CItem()
        {
        }
        public UInt32 ItemID
        {
            get
            {
                return m_dwItemID;
            }
        }
        public UInt32 ItemNum
        {
            get
            {
                return m_dwItemNum;
            }
        }
        public ItemConf ItemConfInfo
        {
            get
            {
                return m_oItemConf;
            }
        }
        public bool Init(ItemDBData stItemDBData)
        {
            return Init(stItemDBData.m_dwItemID, stItemDBData.m_dwItemNum);
        }
        public bool Init(uint dwItemID, uint dwItemNum)
        {
            // ID and count are stored before the lookup, so a failed Init still leaves them set,
            // with a null configuration.
            m_dwItemID = dwItemID;
            m_dwItemNum = dwItemNum;
            m_oItemConf = m_pCore.ItemTableMgr.GetItem(m_dwItemID);
            if (null == m_oItemConf)
                return false;
            return true;
        }
        /// <summary>
        /// Returns 0 when the other item's ID is larger and 1 otherwise, never a negative value.
        /// For example, this item 5 against 7 gives 0, and 7 against 5 gives 1.
        /// </summary>
        public int CompareTo(CItem oItem)
        {
            if (oItem.m_dwItemID > m_dwItemID)
                return 0;
            return 1;
        }
    }//end class
}
