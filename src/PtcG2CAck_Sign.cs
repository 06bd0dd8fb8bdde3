/*
 * Wraps the server's reply to a sign-in, which carries only a result code. Serialization writes
 * and reads that single field. Clone copies it by round-tripping through a temporary stream into a
 * new instance.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_Sign : CProtocol
{
    public const uint PROTOCOL_TYPE = 499;		// 签到

    // Data

    public ECliRetCode m_eErrCode;


    // Method

    public PtcG2CAck_Sign()
        : base(PROTOCOL_TYPE)
    {
        // Success is the default here and after Clear.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        // Data
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }


    public override CData CreateData()
    {
        return new PtcG2CAck_Sign();
    }

    public override CData Clone()
    {
        // The copy is rebuilt from the serialized bytes, not assigned field by field.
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
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
