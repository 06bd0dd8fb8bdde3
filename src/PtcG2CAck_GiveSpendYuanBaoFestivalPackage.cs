/*
 * Applies the server's reply to giving a festival package for spending yuanbao. The reply is a
 * result code, the spend amount, and a begin time, in that order. On success, Process writes both
 * values directly into the account's main data, with no account method or notice refresh involved.
 * Clone copies through the same three-field wire layout.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_GiveSpendYuanBaoFestivalPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 787;		// 消耗元宝送节日礼包

    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Spend amount returned by the server. On success it is added to
    /// m_oSetHasGiveSpendYuanBaoPackage.
    /// </summary>
    public UInt32 m_dwSpendYuanBao;
    /// <summary>
    /// Begin time copied into the account on success, overwriting any value stored there before.
    /// </summary>
    public UInt32 m_dwBeginTime;

    public PtcG2CAck_GiveSpendYuanBaoFestivalPackage()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSpendYuanBao = 0;
        m_dwBeginTime = 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSpendYuanBao = 0;
        m_dwBeginTime = 0;
    }

    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveSpendYuanBaoFestivalPackage();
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
        m.Marshal((UInt32)m_dwSpendYuanBao);
        // The begin time is written after the spend amount. UnMarshal reads the two in the same
        // order, so swapping one side would exchange the values.
        m.Marshal((UInt32)m_dwBeginTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_dwSpendYuanBao);
        m.UnMarshal(ref m_dwBeginTime);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode)
        {
            // Both account fields change only on success, the spend amount first and then the
            // begin time.
            pCore.Account.AccountInfo.m_oAccountMainData.m_oSetHasGiveSpendYuanBaoPackage.Add(m_dwSpendYuanBao);
            pCore.Account.AccountInfo.m_oAccountMainData.m_dwHasGiveSpendYuanBaoPackageTime = m_dwBeginTime;
        }
    }
}
