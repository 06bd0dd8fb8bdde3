/*
 * Wraps one GetMyGroupRes as protocol message type 574, and that object is the whole payload
 * written to and read from a COctetsStream. Process passes the decoded group to the core's
 * GuardProcessor.UpdateMyGroupInfo. Clone builds its copy by a marshal and unmarshal round trip
 * into a fresh instance from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_MyGroup : CProtocol
{
    public const uint PROTOCOL_TYPE = 574;

    public GetMyGroupRes m_oMyGroup;

    public PtcM2CNtf_MyGroup()
        : base(PROTOCOL_TYPE)
    {
        m_oMyGroup = new GetMyGroupRes();
    }

    public override void Clear()
    {
        // Clears the owned group object in place instead of replacing it.
        m_oMyGroup.Clear();
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_MyGroup();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        MarshalStream.Marshal(this.m_oMyGroup);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        // Reads into the group object built in the constructor, so that object has to exist before
        // this call.
        UnMarshalStream.UnMarshal(this.m_oMyGroup);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pMyCore = (CCore)pNetworkCallBack;
        pMyCore.GuardProcessor.UpdateMyGroupInfo(m_oMyGroup);
    }
}
