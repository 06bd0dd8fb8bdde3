/*
 * Defines message type 796, which carries no fields. Marshal and UnMarshal write and read nothing,
 * so Clone's round trip through a fresh COctetsStream only yields a new instance.
 */
using OBBENOR;

public class PtcC2GReq_GuildBossFail : CProtocol
{
    public const uint PROTOCOL_TYPE = 796u;
    /// <summary>
    /// The base receives the same 796 as PROTOCOL_TYPE, so the two values must be kept equal.
    /// </summary>
    public PtcC2GReq_GuildBossFail()
        : base(796u)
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
        return (new PtcC2GReq_GuildBossFail());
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
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }
}
