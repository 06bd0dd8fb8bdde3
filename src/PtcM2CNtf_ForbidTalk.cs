/*
 * Receives a remaining forbid time and a message text from the server. Process only writes both
 * values to the info log and changes no client state. The time is marshalled first, then the
 * string, and Clone copies the message through a stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 禁止交谈
/// </summary>
public class PtcM2CNtf_ForbidTalk : CProtocol
{
    public const uint PROTOCOL_TYPE = 446;

    //剩余禁止时间
    public uint m_dwForbidTime;

    //被禁止时发送的消息
    public string m_strForbidTalkMsg;
    public PtcM2CNtf_ForbidTalk()
        : base(446)
    {
        this.m_dwForbidTime = 0;
        // The string starts as string.Empty rather than null, so a fresh or cleared instance
        // always has a non-null string to marshal and log.
        this.m_strForbidTalkMsg = string.Empty;

    }

    public override void Clear()
    {
        this.m_dwForbidTime = 0;
        this.m_strForbidTalkMsg = string.Empty;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_ForbidTalk();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData();

        _os_.Marshal(this);
        _os_.UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.Marshal(this.m_dwForbidTime);
        // The string follows the uint on the wire, and UnMarshal must read them in the same order.
        _os_.Marshal(this.m_strForbidTalkMsg);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_dwForbidTime);
        _os_.UnMarshal(ref this.m_strForbidTalkMsg);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // The log line fills the two placeholders with the time and then the text; nothing else is
        // done with the values.
        CLogProcessor.Instance().LOG_INF("PtcM2CNtf_ForbidTalk, RemainTime:{0}, Msg:{1}", m_dwForbidTime, m_strForbidTalkMsg);
    }


}
