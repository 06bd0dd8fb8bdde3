/*
 * Carries one guild name as protocol message type 648, written and read as a single string through
 * a COctetsStream. It answers true to IsCanCache. Clone copies the message by marshalling into a
 * fresh stream and unmarshalling into a new instance.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_RefuseApplyGuild : CProtocol
{
    public const uint PROTOCOL_TYPE = 648;

    public string m_strGuildName;

    public PtcM2CNtf_RefuseApplyGuild()
        : base(PROTOCOL_TYPE)
    {
        m_strGuildName = string.Empty;
    }

    public override void Clear()
    {
        m_strGuildName = string.Empty;
    }
    /// <summary>
    /// Overrides the base IsCanCache to answer true for this message; MyCollection and MyGroup do
    /// not override it.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_RefuseApplyGuild();
    }
    public override CData Clone()
    {
        // A copy made this way holds only what Marshal writes, so any field left out of Marshal
        // would not reach the copy.
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        MarshalStream.Marshal(this.m_strGuildName);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_strGuildName);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The explicit cast throws if the callback is not a CCore.
        CCore pMyCore = (CCore)pNetworkCallBack;
    }
}
