/*
 * Holds one drop record: an ID, a drop level, a ushort level range and a list of drop bag IDs.
 * These are serialized in that field order through COctetsStream, and Clone copies the record
 * through the same pair.
 */
using System.Collections.Generic;
using OBBENOR;

public class TaoHuaDrop : CData
{
    public TaoHuaDrop()
    {
        m_nID = 0;
        m_nDropLevel = 0;
        // Both bounds start at zero, and nothing here checks that m_wMinLevel is not above
        // m_wMaxLevel.
        m_wMinLevel = 0;
        m_wMaxLevel = 0;
        // Allocated once so that Clear can empty it in place.
        m_oDropBagID = new List<ushort>();
    }
    public int m_nID;
    public int m_nDropLevel;
    public ushort m_wMinLevel;
    public ushort m_wMaxLevel;
    public List<ushort> m_oDropBagID;


    public override void Clear()
    {
        m_nID = 0;
        m_nDropLevel = 0;
        m_wMinLevel = 0;
        m_wMaxLevel = 0;
        m_oDropBagID.Clear();
    }


    public override CData CreateData() { return new TaoHuaDrop(); }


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
        oStream.Marshal(m_nID);
        oStream.Marshal(m_nDropLevel);
        oStream.Marshal(m_wMinLevel);
        oStream.Marshal(m_wMaxLevel);
        oStream.Marshal(m_oDropBagID);
        return os;
    }


    /// <summary>
    /// Reads the fields in Marshal's order: two ints, then two ushorts, then the list. Swapping the
    /// two ushorts on one side would exchange the bounds with no error.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_nID);
        oStream.UnMarshal(ref m_nDropLevel);
        oStream.UnMarshal(ref m_wMinLevel);
        oStream.UnMarshal(ref m_wMaxLevel);
        oStream.UnMarshal(m_oDropBagID);
        return os;
    }
}
