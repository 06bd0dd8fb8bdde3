/*
 * Holds one bonus configuration row: a bonus ID, a min and max rank, a gold amount, a Yuanbao
 * amount and an item map, and moves it through a COctetsStream. Marshal and UnMarshal walk the
 * same six fields in the same order. Clone copies by running Marshal and then UnMarshal on one
 * scratch stream, so any new field must go into both methods at the same position.
 */
using System.Collections.Generic;
using OBBENOR;

public class ArenaBonusConf : CData
{
    public uint m_dwBonusID;
    public uint m_dwMinRank;
    public uint m_dwMaxRank;
    public int m_nBonusGold;
    public ulong m_qwBonusYuanbao;
    /// <summary>
    /// Built once in the constructor and only emptied by Clear. UnMarshal receives it without ref,
    /// so it fills this same instance rather than replacing it.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oBonusItem;
    public ArenaBonusConf()
        : base()
    {
        m_dwBonusID = 0;
        m_dwMinRank = 0;
        m_dwMaxRank = 0;
        m_nBonusGold = 0;
        m_qwBonusYuanbao = 0;
        m_oBonusItem = new SortedDictionary<uint, ushort>();
    }

    public override void Clear()
    {
        m_dwBonusID = 0;
        m_dwMinRank = 0;
        m_dwMaxRank = 0;
        m_nBonusGold = 0;
        m_qwBonusYuanbao = 0;
        m_oBonusItem.Clear();
    }

    public override CData CreateData()
    {
        return new ArenaBonusConf();
    }
    
    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_dwBonusID);
        oKStream.Marshal(m_dwMinRank);
        oKStream.Marshal(m_dwMaxRank);
        oKStream.Marshal(m_nBonusGold);
        oKStream.Marshal(m_qwBonusYuanbao);
        oKStream.Marshal(m_oBonusItem);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_dwBonusID);
        oKStream.UnMarshal(ref m_dwMinRank);
        oKStream.UnMarshal(ref m_dwMaxRank);
        oKStream.UnMarshal(ref m_nBonusGold);
        oKStream.UnMarshal(ref m_qwBonusYuanbao);
        oKStream.UnMarshal(m_oBonusItem);
        return os;
    }
}
