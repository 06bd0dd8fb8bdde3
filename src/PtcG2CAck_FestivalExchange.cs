/*
 * Decodes the server's reply to a festival exchange: a result code followed by an item ID. The
 * layout matches the festival item purchase reply. Clone copies through a
 * serialize-then-deserialize round trip, and Process changes no client state.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_FestivalExchange : CProtocol
{
    public const uint PROTOCOL_TYPE = 674;

    public ECliRetCode m_eErrCode;
    public UInt32 m_dwItemID;

    public PtcG2CAck_FestivalExchange()
        : base(PROTOCOL_TYPE)
    {
        // Success and item 0 are the starting values, and Clear restores them.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;
    }

    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_FestivalExchange();
    }

    public override CData Clone()
    {
        // Only fields covered by Marshal and UnMarshal survive this copy.
        COctetsStream streamTmp = new COctetsStream();
        CData pData = CreateData();
        streamTmp.Marshal(this);
        streamTmp.UnMarshal(pData);
        return pData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.Marshal(m_eErrCode);
        m.Marshal((UInt32)m_dwItemID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_dwItemID);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // 无论成功失败，都无须处理
    }
}
