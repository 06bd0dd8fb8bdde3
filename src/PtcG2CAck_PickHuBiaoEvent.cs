/*
 * A server acknowledgement under protocol type 374 that echoes a BiaoChe ID and event index and
 * adds success and win flags and a BattleDropInfo. The first two fields match the pick request in
 * name and type and use the same ID-then-index order, followed by the two flags and the drop.
 * Decoding fills the drop object in place, so its reference stays the one the constructor created.
 */
using System;

public class PtcG2CAck_PickHuBiaoEvent: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 374;

    public UInt64 m_qwBiaoCheID;
    public Int32 m_nEventIndex;
    public bool m_bSuccess;
    public bool m_bWin;
    public BattleDropInfo m_oBattleDropInfo;

    public PtcG2CAck_PickHuBiaoEvent()
        : base(PROTOCOL_TYPE)
    {
        m_qwBiaoCheID = 0;
        m_nEventIndex = 0;
        m_bSuccess = false;
        m_bWin = false;
        m_oBattleDropInfo = new BattleDropInfo();
    }

    public override void Clear()
    {
        m_qwBiaoCheID = 0;
        m_nEventIndex = 0;
        m_bSuccess = false;
        m_bWin = false;
        m_oBattleDropInfo.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_PickHuBiaoEvent();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pData = CreateData();
        os.Marshal(this);
        os.UnMarshal(pData);
        return pData;
    }

    /* IMPLEMENT_PROTOCOL_END */
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_qwBiaoCheID);
        stream.Marshal(m_nEventIndex);
        stream.Marshal(m_bSuccess);
        stream.Marshal(m_bWin);
        stream.Marshal(m_oBattleDropInfo);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwBiaoCheID);
        stream.UnMarshal(ref m_nEventIndex);
        // m_bSuccess and m_bWin are separate booleans read in that order, and swapping them in
        // either method would exchange their meanings without any error.
        stream.UnMarshal(ref m_bSuccess);
        stream.UnMarshal(ref m_bWin);
        stream.UnMarshal(m_oBattleDropInfo);
        return os;
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
    }
};
