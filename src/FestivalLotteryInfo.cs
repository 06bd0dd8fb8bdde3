/*
 * Stores festival lottery state: a draw count, a set of opened reward ids, a draw date and a
 * yuanbao cost. Marshal and UnMarshal handle the four fields in one fixed order. Clone copies an
 * instance through both methods, and Clear returns a reused object to its constructor defaults.
 */
using System.Collections.Generic;
using OBBENOR;

public class FestivalLotteryInfo : CData
{
    public uint m_dwDrawCount;
    /// <summary>
    /// The type is qualified with OBBENOR because System.Collections.Generic, also imported, has
    /// its own SortedSet, and a bare name would be ambiguous.
    /// </summary>
    public OBBENOR.SortedSet<uint> m_oOpenedRewards;
    public uint m_dwDrawDate;
    public uint m_dwCostYuanbao;

    public FestivalLotteryInfo()
    {
        m_dwDrawCount = 0;
        m_oOpenedRewards = new OBBENOR.SortedSet<uint>();
        m_dwDrawDate = 0;
        m_dwCostYuanbao = 0;
    }

    public override void Clear()
    {
        m_dwDrawCount = 0;
        // Clear empties the existing set instead of allocating a new one, so any other holder of
        // this set reference sees it emptied too.
        m_oOpenedRewards.Clear();
        m_dwDrawDate = 0;
        m_dwCostYuanbao = 0;
    }

    public override CData CreateData()
    {
        return new FestivalLotteryInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rt = CreateData();

        os.Marshal(this);
        os.UnMarshal(rt);
        return rt;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.Marshal(m_dwDrawCount);
        cos.Marshal(m_oOpenedRewards);
        os.Marshal(m_dwDrawDate);
        os.Marshal(m_dwCostYuanbao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwDrawCount);
        cos.UnMarshal(m_oOpenedRewards);
        os.UnMarshal(ref m_dwDrawDate);
        os.UnMarshal(ref m_dwCostYuanbao);
        return os;
    }
}
