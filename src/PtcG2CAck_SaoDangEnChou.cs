/*
 * Decodes message type 429 into a SaoDangRes and hands it to the message dispatcher. The nested
 * record is marshaled and unmarshaled whole through the COctetsStream cast. Process wraps
 * m_oSaoDangRes in a SaoDangEnChouMessage and posts it. Clear resets the existing record in place
 * instead of replacing it.
 */
using GameCore;
using OBBENOR;
using core.scene;

public class PtcG2CAck_SaoDangEnChou : CProtocol
{
    public const uint PROTOCOL_TYPE = 429u;

    public SaoDangRes m_oSaoDangRes;

    public PtcG2CAck_SaoDangEnChou()
        : base(429u)
    {
        m_oSaoDangRes = new SaoDangRes();
    }

    public override void Clear()
    {
        m_oSaoDangRes.Clear();
    }

    public override CData CreateData()
    {
        return (new PtcG2CAck_SaoDangEnChou());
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

        // Process does not inspect the result code itself; it passes the whole record on.
        SaoDangEnChouMessage editCampaignMsg = new SaoDangEnChouMessage(m_oSaoDangRes);
        ca.MessageDispatcher.PostMessage(editCampaignMsg);

    }
} //Class_end
