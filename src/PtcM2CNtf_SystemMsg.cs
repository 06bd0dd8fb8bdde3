/*
 * Carries a system message text together with an urgent flag and a sent-by-GM flag, serialized in
 * that order through a COctetsStream. Process logs the text, wraps all three fields in a
 * SystemMsgComingMessage and posts it through the core's MessageDispatcher. It answers true to
 * IsCanCache, and Clone copies the message through a marshal and unmarshal round trip.
 */
using OBBENOR;
using GameCore;
using core.chat;

public class PtcM2CNtf_SystemMsg : CProtocol
{
    public const uint PROTOCOL_TYPE = 401;

    public string m_strText;
    public bool m_bIsUrgent;
    public bool m_bIsSentByGM;

    public PtcM2CNtf_SystemMsg()
        : base(PROTOCOL_TYPE)
    {
        m_strText = string.Empty;
        m_bIsUrgent = false;
        m_bIsSentByGM = false;
    }

    public override void Clear()
    {
        m_strText = string.Empty;
        m_bIsUrgent = false;
        m_bIsSentByGM = false;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_SystemMsg();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        // Text, then urgent flag, then GM flag; UnMarshal reads them in this same order.
        MarshalStream.Marshal(this.m_strText);
        MarshalStream.Marshal(this.m_bIsUrgent);
        MarshalStream.Marshal(this.m_bIsSentByGM);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_strText);
        UnMarshalStream.UnMarshal(ref this.m_bIsUrgent);
        UnMarshalStream.UnMarshal(ref this.m_bIsSentByGM);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The text fills the {0} slot of the log format before anything is dispatched.
        CLogProcessor.Instance().LOG_INF("PtcM2CNtf_SystemMsg, Text:{0}", m_strText);
        // The as operator yields null instead of throwing when the callback is not a CCore.
        CCore pMyCore = pNetworkCallBack as CCore;
        // A new message object is built on each call, so each notice is posted as a separate
        // message.
        SystemMsgComingMessage pMessage = new SystemMsgComingMessage(
            m_strText, m_bIsUrgent, m_bIsSentByGM);
        pMyCore.MessageDispatcher.PostMessage(pMessage);
    }
}
