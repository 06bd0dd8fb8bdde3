/*
 * Decodes the server's answer to buying a festival package: the package ID, the dropped rewards as
 * a BattleDropInfo, and a result code. Unlike most replies here, the result code comes last on the
 * wire. Clone round-trips through a temporary stream. Process changes no client state, and
 * IsCanCache keeps the base behaviour.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_BuyFestivalPackage : CProtocol
{
    public const UInt32 PROTOCOL_TYPE = 755;		// 节日礼包

    public UInt16 m_wPackageID;
    public BattleDropInfo m_oBattleDropInfo;
    public ECliRetCode m_eErrCode;

    public PtcG2CAck_BuyFestivalPackage()
        : base(PROTOCOL_TYPE)
    {
        m_wPackageID = 0;
        // The drop info is created once here. After that, UnMarshal fills it in place and Clear
        // empties it, so the field is never null when those calls run.
        m_oBattleDropInfo = new BattleDropInfo();
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_wPackageID = 0;
        m_oBattleDropInfo.Clear();
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_BuyFestivalPackage();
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
        m.Marshal((UInt16)m_wPackageID);
        m.Marshal(m_oBattleDropInfo);
        // The result code follows the drop info. UnMarshal must read the fields in this same
        // order, or every later field is misread.
        m.Marshal(m_eErrCode);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_wPackageID);
        m.UnMarshal(m_oBattleDropInfo);
        m.UnMarshal(ref m_eErrCode);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // 无论成功失败，都无须处理
    }
}
