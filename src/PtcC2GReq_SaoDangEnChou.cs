/*
 * Holds request type 428: an EEnChouType plus two ints, level and times. Marshal writes the enum
 * through the COctetsStream cast and the ints through the interface. UnMarshal reads all three in
 * that same order, and Clone copies by running that round trip into a CreateData instance.
 */
using OBBENOR;

public class PtcC2GReq_SaoDangEnChou : CProtocol
{
    public const uint PROTOCOL_TYPE = 428u;

    public EEnChouType m_eEnChouType;
    public int m_nLevel;
    public int m_nTimes;

    public PtcC2GReq_SaoDangEnChou()
        : base(428u)
    {
        m_eEnChouType = EEnChouType.EECT_YYL;
        m_nLevel = 0;
        m_nTimes = 0;
    }

    public override void Clear()
    {
        m_eEnChouType = EEnChouType.EECT_YYL;
        m_nLevel = 0;
        m_nTimes = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcC2GReq_SaoDangEnChou());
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
    /// The field order here is the wire layout: enum, then m_nLevel, then m_nTimes. UnMarshal must
    /// read them in exactly this order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(this.m_eEnChouType);
        os.Marshal(this.m_nLevel);
        os.Marshal(this.m_nTimes);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref this.m_eEnChouType);
        os.UnMarshal(ref this.m_nLevel);
        os.UnMarshal(ref this.m_nTimes);
        return os;
    }
}
