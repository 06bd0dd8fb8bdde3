/*
 * Holds one TaoHua record: an integer ID, a list of map IDs, two drop-level lists, a cost, and an
 * enemy buff ID with its level. Marshal and UnMarshal handle the seven fields in one fixed order.
 * Clone relies on that pair to copy the record through a fresh COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class TaoHua : CData
{
    public TaoHua()
    {
        m_nID = 0;
        // The three lists are allocated once and Clear empties them in place, so they must stay
        // non-null.
        m_oMapID = new List<ushort>();
        m_oDropAfterLevel = new List<int>();
        m_oBigDropAfterLevel = new List<int>();
        m_nOpenHighLevelCost = 0;
        m_dwEnemyBuffID = 0;
        m_dwEnemyBuffLevel = 0;
    }

    public int m_nID;
    public List<ushort> m_oMapID;
    public List<int> m_oDropAfterLevel;
    public List<int> m_oBigDropAfterLevel;
    public int m_nOpenHighLevelCost;
    public uint m_dwEnemyBuffID;
    public uint m_dwEnemyBuffLevel;


    public override void Clear()
    {
        m_nID = 0;
        m_oMapID.Clear();
        m_oDropAfterLevel.Clear();
        m_oBigDropAfterLevel.Clear();
        m_nOpenHighLevelCost = 0;
        m_dwEnemyBuffID = 0;
        m_dwEnemyBuffLevel = 0;
    }


    public override CData CreateData() { return new TaoHua(); }


    /// <summary>
    /// Copies by writing this record into a new stream and reading it back into a blank instance
    /// from CreateData.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        // Scalars and lists are interleaved. UnMarshal reads the scalars back by ref and passes
        // the existing lists to be filled.
        oStream.Marshal(m_nID);
        oStream.Marshal(m_oMapID);
        oStream.Marshal(m_oDropAfterLevel);
        oStream.Marshal(m_oBigDropAfterLevel);
        oStream.Marshal(m_nOpenHighLevelCost);
        oStream.Marshal(m_dwEnemyBuffID);
        oStream.Marshal(m_dwEnemyBuffLevel);
        return os;
    }


    /// <summary>
    /// Keeps exactly Marshal's order. Moving one field on either side alone shifts every later
    /// read.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_nID);
        oStream.UnMarshal(m_oMapID);
        oStream.UnMarshal(m_oDropAfterLevel);
        oStream.UnMarshal(m_oBigDropAfterLevel);
        oStream.UnMarshal(ref m_nOpenHighLevelCost);
        oStream.UnMarshal(ref m_dwEnemyBuffID);
        oStream.UnMarshal(ref m_dwEnemyBuffLevel);
        return os;
    }
}
