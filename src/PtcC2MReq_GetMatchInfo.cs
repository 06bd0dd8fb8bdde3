/*
 * Defines message type 300, an empty-bodied message: no fields are declared, Clear has nothing to
 * reset, and Marshal and UnMarshal leave the stream untouched.
 */
using OBBENOR;

public class PtcC2MReq_GetMatchInfo : CProtocol
{
    /// <summary>
    /// Must match base(300); the type number is the only thing this message puts on the wire.
    /// </summary>
    public const uint PROTOCOL_TYPE = 300;

    public PtcC2MReq_GetMatchInfo()
        : base(300)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcC2MReq_GetMatchInfo();
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;
        return os;
    }
}
