/*
 * Decodes the server's reply to claiming the automatic-stamina-recovery reward: a result code,
 * then a yuanbao amount. Marshal and UnMarshal handle the two fields in the same order. Clone
 * reuses them for a copy, and Process changes no client state.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_TiliReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 610;		// 领取自动恢复体力奖励返回

    // Data

    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Yuanbao amount read after the result code and kept on the instance. Process does not apply
    /// it.
    /// </summary>
    public UInt32 m_dwYuanBao;

    // Method

    public PtcG2CAck_TiliReceive()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwYuanBao = 0;
    }

    public override void Clear()
    {
        // Data
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwYuanBao = 0;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_TiliReceive();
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
        m.Marshal((UInt32)m_dwYuanBao);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_dwYuanBao);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // 无论成功失败，都无须处理
    }
}
