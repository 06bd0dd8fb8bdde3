/*
 * Carries a group ID and a leader name as protocol message type 559. They are serialized through a
 * COctetsStream with the ID first and the name second. It answers true to IsCanCache, and Clone
 * copies the message by marshalling into a new stream and unmarshalling into a fresh instance.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_StartGroupInvite : CProtocol
{
    public const uint PROTOCOL_TYPE = 559;

    public ulong m_qwGroupID;
    public string m_strLeaderName;

    public PtcM2CNtf_StartGroupInvite()
        : base(PROTOCOL_TYPE)
    {
        m_qwGroupID = 0;
        m_strLeaderName = string.Empty;
    }

    public override void Clear()
    {
        // Zero and an empty name are the same defaults the constructor sets.
        m_qwGroupID = 0;
        m_strLeaderName = string.Empty;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_StartGroupInvite();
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
        // The ulong ID precedes the string, and UnMarshal reads them in the same order; changing
        // one side alone would misread the stream.
        MarshalStream.Marshal(this.m_qwGroupID);
        MarshalStream.Marshal(this.m_strLeaderName);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_qwGroupID);
        UnMarshalStream.UnMarshal(ref this.m_strLeaderName);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pMyCore = (CCore)pNetworkCallBack;
    }
}
