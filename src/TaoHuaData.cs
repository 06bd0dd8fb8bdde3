/*
 * Holds TaoHua state: counters, two byte-to-byte box maps, the m_oHpInfo and m_oSpInfo maps keyed
 * by uint, m_btOpenHigh, and a list of TaoHuaEnemyInfo. It is the payload that
 * PtcG2CAck_EnterTaoHua and PtcG2CNtf_UpdateTaoHuaData decode and pass on. Marshal and UnMarshal
 * share one ten-field order, and Clone copies the object by running that pair through a fresh
 * COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class TaoHuaData : CData
{
    public TaoHuaData()
    {
        m_dwRefreshTimes = 0;
        m_dwFightBase = 0;
        // SortedDictionary enumerates its entries in ascending key order, not in insertion order.
        m_oBoxInfo = new SortedDictionary<byte, byte>();
        m_oBigBoxInfo = new SortedDictionary<byte, byte>();
        m_oHpInfo = new SortedDictionary<uint, float>();
        m_dwPlayedCount = 0;
        m_btOpenHigh = 0;
        m_dwMaxPlayedCount = 0;
        // Each entry is itself a CData, a TaoHuaEnemyInfo with its own field order.
        m_oEnemys = new List<TaoHuaEnemyInfo>();
        m_oSpInfo = new SortedDictionary<uint, float>();
    }
    public uint m_dwRefreshTimes;
    public uint m_dwFightBase;
    public SortedDictionary<byte, byte> m_oBoxInfo;
    public SortedDictionary<byte, byte> m_oBigBoxInfo;
    public SortedDictionary<uint, float> m_oHpInfo;
    public uint m_dwPlayedCount;
    public byte m_btOpenHigh;
    public uint m_dwMaxPlayedCount;
    public List<TaoHuaEnemyInfo> m_oEnemys;
    public SortedDictionary<uint, float> m_oSpInfo;


    /// <summary>
    /// Resets the scalars to zero and empties every collection in place, giving the same state as
    /// the constructor without reallocating.
    /// </summary>
    public override void Clear()
    {
        m_dwRefreshTimes = 0;
        m_dwFightBase = 0;
        m_oBoxInfo.Clear();
        m_oBigBoxInfo.Clear();
        m_oHpInfo.Clear();
        m_dwPlayedCount = 0;
        m_btOpenHigh = 0;
        m_dwMaxPlayedCount = 0;
        m_oEnemys.Clear();
        m_oSpInfo.Clear();
    }


    public override CData CreateData() { return new TaoHuaData(); }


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
        oStream.Marshal(m_dwRefreshTimes);
        oStream.Marshal(m_dwFightBase);
        oStream.Marshal(m_oBoxInfo);
        oStream.Marshal(m_oBigBoxInfo);
        oStream.Marshal(m_oHpInfo);
        oStream.Marshal(m_dwPlayedCount);
        oStream.Marshal(m_btOpenHigh);
        oStream.Marshal(m_dwMaxPlayedCount);
        // m_oSpInfo is written last, after the enemy list, rather than next to m_oHpInfo.
        // UnMarshal follows the same positions, and a change to one side alone misreads every
        // field after it.
        oStream.Marshal(m_oEnemys);
        oStream.Marshal(m_oSpInfo);
        return os;
    }


    /// <summary>
    /// Reads scalars by ref and fills the existing collections, so all five collection fields must
    /// be non-null before this runs.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_dwRefreshTimes);
        oStream.UnMarshal(ref m_dwFightBase);
        oStream.UnMarshal(m_oBoxInfo);
        oStream.UnMarshal(m_oBigBoxInfo);
        oStream.UnMarshal(m_oHpInfo);
        oStream.UnMarshal(ref m_dwPlayedCount);
        oStream.UnMarshal(ref m_btOpenHigh);
        oStream.UnMarshal(ref m_dwMaxPlayedCount);
        oStream.UnMarshal(m_oEnemys);
        oStream.UnMarshal(m_oSpInfo);
        return os;
    }
}
