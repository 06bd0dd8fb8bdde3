/*
 * Applies the server's reply to buying a VIP package: a result code, then the VIP level the
 * package belongs to. On success, Process records the purchase on the account and refreshes the
 * VIP package notice. Fields are written and read in the same order.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuyVipPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 535;		// Vip礼包购买返回

    // Data

    public ECliRetCode m_eErrCode;
    /// <summary>
    /// Carried as a 16-bit value on the wire. Process narrows it to a byte before passing it on.
    /// </summary>
    public UInt16 m_wVipLevel;

    // Method

    public PtcG2CAck_BuyVipPackage()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wVipLevel = 0;
    }

    public override void Clear()
    {
        // Data

        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wVipLevel = 0;
    }
    public override Boolean IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_BuyVipPackage();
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
        m.Marshal((UInt16)m_wVipLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_wVipLevel);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        if (ECliRetCode.ECRC_SUCCESS == m_eErrCode)
        {
            // The byte cast keeps only the low eight bits. Levels up to 255 pass unchanged, but
            // 300 would arrive as 44 (300 − 256).
            pCore.Account.OnBuyVipPackage((byte)m_wVipLevel);
            pCore.NoticeProcessor.UpdateVipPackageNotice();
        }
    }
}
