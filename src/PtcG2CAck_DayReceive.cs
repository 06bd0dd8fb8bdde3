/*
 * Applies the server's reply to claiming the daily package: a result code, then a byte that is
 * stored as the account's daily-receive value. After storing it, Process refreshes the package
 * notice.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_DayReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 495;		// 领取每日礼包返回

    // Data

    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Read after the result code, in the same order that Marshal writes it.
    /// </summary>
    public Byte m_btDayReceive;

    // Method

    public PtcG2CAck_DayReceive()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_btDayReceive = 0;
    }

    public override void Clear()
    {
        // Data
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_btDayReceive = 0;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_DayReceive();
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
        // The cast selects the single-byte Marshal overload, matching the ref Byte read in
        // UnMarshal.
        m.Marshal((Byte)m_btDayReceive);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_btDayReceive);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // This reply is applied without checking m_eErrCode. A failure reply therefore still
        // writes its m_btDayReceive value into the account before the notice refresh.
        pCore.Account.UpdateDayReceive(m_btDayReceive);
        // 更新通知
        pCore.NoticeProcessor.UpdatePackageNotice();
    }
}
