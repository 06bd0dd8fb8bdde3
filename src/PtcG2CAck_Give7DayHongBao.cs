/*
 * Handles the server's reply to claiming the seven-day sign-in red packet. Its only field is a
 * result code. On success, Process sets a flag directly in the account's main data rather than
 * calling an account method, and nothing here clears that flag again.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_Give7DayHongBao : CProtocol
{
    public const uint PROTOCOL_TYPE = 793;		// 领取7日签到红包返回

    // Data

    public ECliRetCode m_eErrCode;

    // Method

    public PtcG2CAck_Give7DayHongBao()
        : base(PROTOCOL_TYPE)
    {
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
        return new PtcG2CAck_Give7DayHongBao();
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
        // The whole wire form is this one result code.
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
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode)
        {
            // Written straight into the account data. No notice refresh follows.
            pCore.Account.AccountInfo.m_oAccountMainData.m_bHasGive7DayHongBao = true;
        }
    }
}
