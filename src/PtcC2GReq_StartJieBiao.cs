
public class PtcC2GReq_StartJieBiao : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 329;

    public PtcC2GReq_StartJieBiao()
        : base(PROTOCOL_TYPE)
    {
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        // True for every instance.
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_StartJieBiao();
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
        // Returns the same stream without reading from it, since there is no field to decode.
        return os;
    }
};
