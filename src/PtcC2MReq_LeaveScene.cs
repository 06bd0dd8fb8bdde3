/*
 * Defines message type 123, which has no payload. Marshal and UnMarshal leave the stream untouched
 * and return it, so Clone only produces a fresh instance.
 */
using OBBENOR;

public class PtcC2MReq_LeaveScene : CProtocol
{
    public const uint PROTOCOL_TYPE = 123u;
    public PtcC2MReq_LeaveScene()
        : base(123u)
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
        return (new PtcC2MReq_LeaveScene());
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData data = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// Nothing is written, so the body is empty on the wire. Any added field needs a matching read
    /// in UnMarshal.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }
}
