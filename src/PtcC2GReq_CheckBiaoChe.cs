
/// <summary>
/// A client request under PROTOCOL_TYPE 154 that carries a single slot byte. Marshal and UnMarshal
/// move that one byte, and Clone round-trips it through a new COctetsStream.
/// </summary>
public class PtcC2GReq_CheckBiaoChe : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 154;

    public byte m_btSlot;

    public PtcC2GReq_CheckBiaoChe()
        : base(PROTOCOL_TYPE)
    {
        m_btSlot = 0;
    }

    public override void Clear()
    {
        m_btSlot = 0;
    }

    public override bool IsCanCache()
    {
        // Returns true for every instance, whatever the slot value.
        return true;

    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_CheckBiaoChe();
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
        stream.Marshal(m_btSlot);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        // Reads by ref straight into the field, so the decoded byte overwrites whatever slot was
        // set before.
        stream.UnMarshal(ref m_btSlot);

        return os;
    }
};
