
/// <summary>
/// A client request under protocol type 157 with no payload: the type id alone carries the request,
/// so Marshal and UnMarshal add and consume nothing, and Clone yields an empty new instance.
/// </summary>
public class PtcC2GReq_NewJieBiaoTarget : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 157;
    public PtcC2GReq_NewJieBiaoTarget()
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

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_NewJieBiaoTarget();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pData = CreateData();
        os.Marshal(this);
        os.UnMarshal(pData);
        return pData;
    }

    /* IMPLEMENT_PROTOCOL_END */
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        // Nothing is written, but the cast still throws InvalidCastException if os is another
        // IOctetsStream implementation.
        COctetsStream stream = (COctetsStream)os;
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        return os;
    }
};
