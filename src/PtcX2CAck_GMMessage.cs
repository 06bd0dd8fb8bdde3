/*
 * Defines the acknowledgment protocol for a GM message, carrying the echoed type and text, a
 * reason string, a result flag and return info. UnMarshal reads the five fields in the order
 * Marshal writes them. Process then hands the decoded data to the CCore callback, choosing which
 * text to report by the result flag.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcX2CAck_GMMessage : CProtocol
{
    public const uint PROTOCOL_TYPE = 144;

    public EGMMessageType m_eGMMessageType;
    public string m_strMessage;
    public string m_strReason;
    public bool m_bResult;
    public string m_strReturnInfo;

    public PtcX2CAck_GMMessage() : base(PROTOCOL_TYPE)
    {
        m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
        m_strMessage = string.Empty;
        m_strReason = string.Empty;
        m_bResult = false;
        m_strReturnInfo = string.Empty;
    }

    public override void Clear()
    {
        m_eGMMessageType = EGMMessageType.EGMMT_INVLAID;
        m_strMessage = string.Empty;
        m_strReason = string.Empty;
        m_bResult = false;
        m_strReturnInfo = string.Empty;
    }

    public override bool IsCanCache() { return true;}

    public override CData CreateData()
    {
        return new PtcX2CAck_GMMessage();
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
        stream.Marshal(m_strReason);
        stream.Marshal(m_bResult);
        stream.Marshal(m_strReturnInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_eGMMessageType);
        stream.UnMarshal(ref m_strMessage);
        stream.UnMarshal(ref m_strReason);
        stream.UnMarshal(ref m_bResult);
        stream.UnMarshal(ref m_strReturnInfo);
        return os;
    }

    /// <summary>
    /// pNetworkCallBack must be a CCore; with any other type the as-cast gives null and the call
    /// throws. dwTcpLinkID is not used.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // Both branches call OnGMCmdAck with the same first three arguments, and only the fourth
        // changes: m_strReturnInfo when m_bResult is true, m_strReason when it is false.
        if (m_bResult)
        {
            // 彻底成功
            (pNetworkCallBack as CCore).OnGMCmdAck(m_eGMMessageType, m_strMessage, m_bResult, m_strReturnInfo);
        }
        else
        {
            // 由于某原因 GM 命令没有正确执行
            (pNetworkCallBack as CCore).OnGMCmdAck(m_eGMMessageType, m_strMessage, m_bResult, m_strReason);
        }
    }
}
