
/// <summary>
/// A client request under protocol type 372 with an empty body: Marshal and UnMarshal leave the
/// stream untouched and Clear has no fields to reset, so every instance is interchangeable.
/// </summary>
public class PtcC2GReq_ReFreshYaBiaoData: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 372;

    public PtcC2GReq_ReFreshYaBiaoData()
        : base(PROTOCOL_TYPE)
    {
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        // True for all instances, since there is no field that could vary between them.
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_ReFreshYaBiaoData();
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
        COctetsStream stream = (COctetsStream)os;
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }
};
