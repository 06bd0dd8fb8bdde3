/*
 * Defines message type 306 with no fields. Marshal and UnMarshal only cast the stream, so the body
 * is empty and Clone yields a new instance with nothing to copy.
 */
using OBBENOR;

public class PtcC2GReq_ResetArenaFightCD : CProtocol
{
    public const uint PROTOCOL_TYPE = 306;

    public PtcC2GReq_ResetArenaFightCD()
        : base(306)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_ResetArenaFightCD();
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
        // Nothing is written, but the cast above still throws if os is not a COctetsStream.
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;
        return os;
    }
}
