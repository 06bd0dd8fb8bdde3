/*
 * Protocol message carrying one string, the guild boss message text, serialized as a single string
 * value.
 */
using OBBENOR;

public class PtcC2MReq_SetGuildBossMessage : CProtocol
{
    public PtcC2MReq_SetGuildBossMessage() : base (736)
    {
        // The message starts as an empty string rather than null, and Clear restores that same
        // value.
        m_strMessage = string.Empty;
    }

    public override void Clear()
    {
        m_strMessage = string.Empty;
    }

    public override bool IsCanCache() { return true; }
    
    public override CData CreateData()
    {
        return new PtcC2MReq_SetGuildBossMessage();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.Marshal(m_strMessage);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        os.UnMarshal(ref m_strMessage);
        return os;
    }


    /// <summary>
    /// Matches the value passed to the base constructor in this class.
    /// </summary>
    public const uint PROTOCOL_TYPE = 736;
    public string m_strMessage   ;//帮派仇恨信息
    
}
