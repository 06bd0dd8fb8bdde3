/*
 * Wraps the server's reply to a package purchase, which carries nothing but a result code. Clone
 * copies the reply by serializing it into a temporary stream and decoding it into a new instance.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuyPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 453;		// 购买礼包返回

    // Data

    public ECliRetCode m_eResult;

    // Method

    public PtcG2CAck_BuyPackage()
        : base(PROTOCOL_TYPE)
    {
        // Success is the default both here and after Clear.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        // Data
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcG2CAck_BuyPackage();
    }

    public override CData Clone()
    {
        COctetsStream streamTmp = new COctetsStream();
        CData pData = CreateData();
        streamTmp.Marshal(this);
        streamTmp.UnMarshal(pData);
        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        // With only one field, the wire form of this message is just the encoded result code.
        m.Marshal(m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eResult);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
