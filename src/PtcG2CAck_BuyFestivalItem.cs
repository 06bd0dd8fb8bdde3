/*
 * Decodes the server's reply to buying a festival item. The reply is a result code followed by the
 * item ID. Marshal and UnMarshal mirror each other field by field, Clone reuses them to build a
 * copy, and Process changes no client state on either outcome.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuyFestivalItem : CProtocol
{
    public const uint PROTOCOL_TYPE = 672;		// 购买

    public ECliRetCode m_eErrCode;
    public UInt32 m_dwItemID;

    public PtcG2CAck_BuyFestivalItem()
        : base(PROTOCOL_TYPE)
    {
        // Defaults are success and item 0. Clear restores the same values, so the two must change
        // together.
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
        return new PtcG2CAck_BuyFestivalItem();
    }

    public override CData Clone()
    {
        // The copy goes through the wire format: this instance is written to a temporary stream
        // and read back into a fresh instance. Only fields handled by Marshal and UnMarshal reach
        // the copy.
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
