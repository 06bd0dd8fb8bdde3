/*
 * Carries a leader name as protocol message type 570, written and read as one string through a
 * COctetsStream. It answers true to IsCanCache. Clone copies the message by serializing into a
 * fresh stream and reading back into a new instance from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_StartDefendInvite : CProtocol
{
    public const uint PROTOCOL_TYPE = 570;

    public string m_strLeaderName;

    public PtcM2CNtf_StartDefendInvite()
        : base(PROTOCOL_TYPE)
    {
        m_strLeaderName = string.Empty;
    }

    public override void Clear()
    {
        // Resets to the same empty string the constructor sets, so a cleared message marshals just
        // like a new one.
        m_strLeaderName = string.Empty;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_StartDefendInvite();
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
        MarshalStream.Marshal(this.m_strLeaderName);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        // Reads by ref into the field, replacing the empty default.
        UnMarshalStream.UnMarshal(ref this.m_strLeaderName);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pMyCore = (CCore)pNetworkCallBack;
    }
}
