/*
 * Decodes message type 497 into a SaoDangRes record, reading it in one step through the
 * COctetsStream cast. Unlike the EnChou acknowledgement, Process posts nothing; it only logs the
 * record's m_eResult at info level.
 */
using GameCore;
using OBBENOR;
using core.scene;

public class PtcG2CAck_SaoDangWuShuang : CProtocol
{
    public const uint PROTOCOL_TYPE = 497u;

    public SaoDangRes m_oSaoDangRes;

    public PtcG2CAck_SaoDangWuShuang()
        : base(497u)
    {
        // The record is created once here and reused. Clear resets it in place, so UnMarshal
        // always has an instance to fill.
        m_oSaoDangRes = new SaoDangRes();
    }

    public override void Clear()
    {
        m_oSaoDangRes.Clear();
    }

    public override CData CreateData()
    {
        return (new PtcG2CAck_SaoDangWuShuang());
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData data = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(this.m_oSaoDangRes);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(this.m_oSaoDangRes);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;

        // Only m_eResult is logged; the record's other fields are not used here.
        CLogProcessor.Instance().LOG_INF("res {0}", m_oSaoDangRes.m_eResult);
    }
} //Class_end
