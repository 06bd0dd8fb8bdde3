/*
 * Decodes message type 135, a map ID and a CampaignMissionStatus record. It passes both to the
 * campaign processor's OnChangeCampaignMissionStatus. The ushort is read through the interface and
 * the record through the COctetsStream cast, mirroring Marshal's order.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_ChangeCampaignMissionStatus : CProtocol
{
    public const uint PROTOCOL_TYPE = 135u;

    public ushort m_wMapID;
    public CampaignMissionStatus m_oCampaignMissionStatus;

    public PtcG2CNtf_ChangeCampaignMissionStatus()
        : base(135u)
    {
        m_wMapID = 0;
        // The record is built once here. Clear resets it in place, so UnMarshal fills the same
        // object when the instance is reused.
        m_oCampaignMissionStatus = new CampaignMissionStatus();
    }

    public override void Clear()
    {
        m_wMapID = 0;
        m_oCampaignMissionStatus.Clear();
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_ChangeCampaignMissionStatus());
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
        os.Marshal(this.m_wMapID);
        stream.Marshal(this.m_oCampaignMissionStatus);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_wMapID);
        stream.UnMarshal(this.m_oCampaignMissionStatus);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        // The processor is fetched anew on every call and is not stored in this message.
        CampaignProcessor cp = ca.GetCampaign();
        cp.OnChangeCampaignMissionStatus(m_wMapID, m_oCampaignMissionStatus);
    }
} //Class_end
