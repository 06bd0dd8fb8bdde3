/*
 * Defines a protocol message that carries a GM message type and its text, registered with the base
 * class under PROTOCOL_TYPE. Marshal and UnMarshal handle the type first, then the text. Clone
 * copies the message by a round trip through a fresh COctetsStream.
 */
using OBBENOR;
using GameCore;

public class PtcC2MReq_GMMessage : CProtocol
{
    public const uint PROTOCOL_TYPE = 142;

    public EGMMessageType m_eGMMessageType;
    public string m_strMessage;

    public PtcC2MReq_GMMessage() : base(PROTOCOL_TYPE)
    {
        m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
        m_strMessage = string.Empty;
    }

    public override void Clear()
    {
        m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
        m_strMessage = string.Empty;
    }

    /// <summary>
    /// Answers true for every instance; the value does not depend on the fields.
    /// </summary>
    public override bool IsCanCache() { return true;}

    public override CData CreateData()
    {
        return new PtcC2MReq_GMMessage();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_eGMMessageType);
        stream.Marshal(m_strMessage);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_eGMMessageType);
        stream.UnMarshal(ref m_strMessage);
        return os;
    }
}
