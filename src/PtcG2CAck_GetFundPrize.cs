/*
 * Handles the server's reply to claiming a fund prize: a result code, then the level the prize was
 * claimed for. On success, Process passes the level to the account and refreshes the same notice
 * as the fund purchase reply. Clone reuses the wire format to copy.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_GetFundPrize : CProtocol
{
    public const uint PROTOCOL_TYPE = 563;		// 领取基金奖励返回

    // Data

    public ECliRetCode m_eResult;
    /// <summary>
    /// Read after the result code. On success it is passed unchanged to OnGetFundPrize.
    /// </summary>
    public UInt16 m_wLevel;

    // Method

    public PtcG2CAck_GetFundPrize()
        : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_wLevel = 0;
    }

    public override void Clear()
    {
        // Data
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_wLevel = 0;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GetFundPrize();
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
        m.Marshal(m_eResult);
        m.Marshal((UInt16)m_wLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eResult);
        m.UnMarshal(ref m_wLevel);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Only a success reply changes account state. A failure reply, level included, is
        // discarded.
        if (ECliRetCode.ECRC_SUCCESS == m_eResult)
        {
            pCore.Account.OnGetFundPrize(m_wLevel);
            pCore.NoticeProcessor.UpdateGrowthPlayNotice();
        }

    }
}
