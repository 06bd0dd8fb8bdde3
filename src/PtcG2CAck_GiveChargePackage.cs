/*
 * Applies the server's reply to giving the first-recharge package: a result code, then the dropped
 * rewards as a BattleDropInfo. On success, Process updates the account and refreshes the
 * first-recharge notice. IsCanCache is not overridden, so the base behaviour applies.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_GiveChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 537;		// 赠送首充礼包返回

    // Data

    public ECliRetCode m_eErrCode;
    public BattleDropInfo m_oBattleDropInfo;

    // Method

    public PtcG2CAck_GiveChargePackage()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // Created once and then reused. Clear empties this object rather than replacing it.
        m_oBattleDropInfo = new BattleDropInfo();
    }

    public override void Clear()
    {
        // Data

        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oBattleDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GiveChargePackage();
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
        m.Marshal(m_oBattleDropInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        // Fills the existing drop info in place, which relies on the constructor having created
        // it.
        m.UnMarshal(m_oBattleDropInfo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // Failure replies leave account and notices unchanged.
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode)
        {
            pCore.Account.OnGiveChargePackage();
            pCore.NoticeProcessor.UpdateFirstRechargeNotice();
        }
    }
}
