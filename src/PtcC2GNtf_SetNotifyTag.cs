/*
 * A client-to-server notify protocol whose only payload is a list of bytes, which is handed whole
 * to COctetsStream. Clone copies it by marshalling into a new stream and unmarshalling into a
 * fresh instance, which starts with the empty list made by its own constructor.
 */
using System.Collections.Generic;

public class PtcC2GNtf_SetNotifyTag: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 473;

    public List<byte> m_oBCSlot;

    public PtcC2GNtf_SetNotifyTag()
        : base(PROTOCOL_TYPE)
    {
        m_oBCSlot = new List<byte>();
    }

    public override void Clear()
    {
        // Empties the list in place instead of replacing it, so the instance keeps the list it was
        // constructed with.
        m_oBCSlot.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GNtf_SetNotifyTag();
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
        stream.Marshal(m_oBCSlot);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(m_oBCSlot);

        return os;
    }

};
