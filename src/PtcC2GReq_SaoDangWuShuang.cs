/*
 * Holds request type 496: an EWuShuangType plus two ints, level and times. The enum goes through
 * the COctetsStream cast and the ints go through the interface. UnMarshal reads all three back in
 * write order, and Clone relies on that match to copy through a fresh stream.
 */
using OBBENOR;

public class PtcC2GReq_SaoDangWuShuang : CProtocol
{
    public const uint PROTOCOL_TYPE = 496u;

    public EWuShuangType m_eWuShuangType;
    public int m_nLevel;
    public int m_nTimes;

    public PtcC2GReq_SaoDangWuShuang()
        : base(496u)
    {
        m_eWuShuangType = EWuShuangType.EWST_YCHG;
        m_nLevel = 0;
        m_nTimes = 0;
    }

    public override void Clear()
    {
        m_eWuShuangType = EWuShuangType.EWST_YCHG;
        m_nLevel = 0;
        m_nTimes = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcC2GReq_SaoDangWuShuang());
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData data = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// The wire layout is enum, m_nLevel, m_nTimes. Swapping any two writes here without changing
    /// UnMarshal would misread every field that follows.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(this.m_eWuShuangType);
        os.Marshal(this.m_nLevel);
        os.Marshal(this.m_nTimes);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref this.m_eWuShuangType);
        os.UnMarshal(ref this.m_nLevel);
        os.UnMarshal(ref this.m_nTimes);
        return os;
    }
}
