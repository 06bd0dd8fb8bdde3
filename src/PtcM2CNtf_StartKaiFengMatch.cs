/*
 * Declares protocol type 720 as a message with no fields, so Marshal and UnMarshal leave the
 * stream as they find it. It answers true to IsCanCache. Clone returns a new empty instance by way
 * of a round trip through a COctetsStream.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_StartKaiFengMatch : CProtocol
{
    public const uint PROTOCOL_TYPE = 720;

    public PtcM2CNtf_StartKaiFengMatch()
        : base(PROTOCOL_TYPE)
    {
    }

    public override void Clear()
    {
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_StartKaiFengMatch();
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
        // The cast still runs, so a stream that is not a COctetsStream throws here even though
        // nothing is written.
        COctetsStream MarshalStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pMyCore = (CCore)pNetworkCallBack;
    }
}
