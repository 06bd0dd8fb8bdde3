/*
 * Handles the server's reply to a fund purchase, which carries a single result code. On success,
 * Process tells the account the fund was bought and then refreshes the notice that
 * UpdateGrowthPlayNotice maintains. Serialization writes and reads just that code.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuyFund : CProtocol
{
    public const uint PROTOCOL_TYPE = 561;		// 购买基金返回

    // Data

    public ECliRetCode m_eResult;

    // Method

    public PtcG2CAck_BuyFund()
        : base(PROTOCOL_TYPE)
    {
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
        return new PtcG2CAck_BuyFund();
    }

    public override CData Clone()
    {
        // Copies by marshalling into a scratch stream and unmarshalling into a new instance made
        // by CreateData.
        COctetsStream streamTmp = new COctetsStream();
        CData pData = CreateData();
        streamTmp.Marshal(this);
        streamTmp.UnMarshal(pData);
        return pData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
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
        // A failure reply changes neither account nor notice state. On success the account is
        // updated before the notice refresh runs.
        if (ECliRetCode.ECRC_SUCCESS == m_eResult)
        {
            pCore.Account.OnBuyFund();
            pCore.NoticeProcessor.UpdateGrowthPlayNotice();
        }
    }
}
