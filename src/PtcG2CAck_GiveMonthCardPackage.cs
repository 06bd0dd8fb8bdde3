/*
 * Applies the server's reply to claiming the month-card package: a result code, then the time of
 * the latest handout. On success, Process forwards that time to the account and refreshes the
 * month-card notice. The structure mirrors the forever-card reply apart from the account method
 * called.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_GiveMonthCardPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 544;		// 领取月卡礼包返回

    // Data

    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Timestamp sent by the server and forwarded unchanged on success. 0 is both the default and
    /// the cleared value.
    /// </summary>
    public UInt32 m_dwLastGaveMonthCardPackageTime;

    // Method

    public PtcG2CAck_GiveMonthCardPackage()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwLastGaveMonthCardPackageTime = 0;
    }

    public override void Clear()
    {
        // Data
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwLastGaveMonthCardPackageTime = 0;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcG2CAck_GiveMonthCardPackage();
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
        m.Marshal(m_eErrCode);
        // The cast picks the 32-bit overload, matching the ref UInt32 read in UnMarshal.
        m.Marshal((UInt32)m_dwLastGaveMonthCardPackageTime);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_dwLastGaveMonthCardPackageTime);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode)
        {
            // The account is given the server's time value, not a locally computed one.
            pCore.Account.OnGiveMonthCardPackage(m_dwLastGaveMonthCardPackageTime);
            pCore.NoticeProcessor.UpdateMonthCardNotice();
        }
    }
}
