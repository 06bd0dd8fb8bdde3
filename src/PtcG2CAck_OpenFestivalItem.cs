/*
 * Decodes the server's reply to opening a festival item: a result code, the item ID, and the
 * dropped rewards as a BattleDropInfo, in that order. Process changes no client state. IsCanCache
 * is not overridden, so the base behaviour applies.
 */
using System;
using System.Net.Sockets;
using OBBENOR;
using GameCore;

public class PtcG2CAck_OpenFestivalItem : CProtocol
{
    public const uint PROTOCOL_TYPE = 670;		// 开启节日物品

    public ECliRetCode m_eErrCode;
    public UInt32 m_dwItemID;

    public BattleDropInfo m_oBattleDropInfo;

    public PtcG2CAck_OpenFestivalItem()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;

        // Allocated once so that UnMarshal and Clear can work on it in place.
        m_oBattleDropInfo = new BattleDropInfo();
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;

        m_oBattleDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_OpenFestivalItem();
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
        m.Marshal((UInt32)m_dwItemID);

        // The cast to CData selects the overload that serializes a nested message object. The drop
        // info is written last, after the item ID.
        m.Marshal((CData)m_oBattleDropInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream m = (COctetsStream)os;
        m.UnMarshal(ref m_eErrCode);
        m.UnMarshal(ref m_dwItemID);

        // Fills the existing drop info in place, which requires the constructor's allocation.
        m.UnMarshal((CData)m_oBattleDropInfo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // 无论成功失败，都无须处理
    }
}
