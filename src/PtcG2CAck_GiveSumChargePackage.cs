/*
 * Applies the server's reply to giving a cumulative-recharge package: a result code, a sequence
 * value and an index. On success, Process passes the sequence value and the index to the account
 * in that order and then refreshes the cumulative-recharge notice. Clone relies on Marshal and
 * UnMarshal keeping the same three-field order.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_GiveSumChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 541;		// 赠送累充礼包返回

    // Data

    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Passed to OnGiveSumChargePackage as its first argument.
    /// </summary>
    public UInt32 m_dwSumChargeSeq;
    /// <summary>
    /// Passed as the second argument, right after the sequence value.
    /// </summary>
    public UInt32 m_dwIndex;

    // Method

    public PtcG2CAck_GiveSumChargePackage()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSumChargeSeq = 0;
        m_dwIndex = 0;
    }

    public override void Clear()
    {
        // Data

        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSumChargeSeq = 0;
        m_dwIndex = 0;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveSumChargePackage();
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
        m.Marshal((UInt32)m_dwSumChargeSeq);
        // The index follows the sequence value on the wire. Both are 32-bit, so a mismatched read
        // order would silently swap them rather than fail.
        m.Marshal((UInt32)m_dwIndex);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_dwSumChargeSeq);
        m.UnMarshal(ref m_dwIndex);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // A failure reply leaves the account and the notice untouched.
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode)
        {
            pCore.Account.OnGiveSumChargePackage(m_dwSumChargeSeq, m_dwIndex);
            pCore.NoticeProcessor.UpdateAccumulativeRechargeNotice();
        }
    }
}
