/*
 * A server acknowledgement under protocol type 369 that carries success and win flags, a BiaoChe
 * ID, a robber ID and a BattleDropInfo. Unlike the revenge request, it puts the flags first on the
 * wire and has no robber index. Its layout must therefore be kept in step with the sender
 * separately from the request. Process logs both flags and both IDs on one line.
 */
using System;

public class PtcG2CAck_StartRevenge: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 369;

    public bool m_bSuccess;
    public bool m_bWin;
    public UInt64 m_qwBiaoCheID;
    public UInt64 m_qwRobber;
    /// <summary>
    /// Created once and reset through its own Clear; UnMarshal fills this same instance last, after
    /// the four scalar fields.
    /// </summary>
    public BattleDropInfo m_oBattleDropInfo;

    public PtcG2CAck_StartRevenge()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        m_bWin = false;
        m_qwBiaoCheID = 0;
        m_qwRobber= 0;
        m_oBattleDropInfo = new BattleDropInfo();
    }

    public override void Clear()
    {
        m_bSuccess = false;
        m_bWin = false;
        m_qwBiaoCheID = 0;
        m_qwRobber = 0;
        m_oBattleDropInfo.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_StartRevenge();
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
        stream.Marshal(m_bSuccess);
        stream.Marshal(m_bWin);
        stream.Marshal(m_qwBiaoCheID);
        stream.Marshal(m_qwRobber);
        stream.Marshal(m_oBattleDropInfo);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_bSuccess);
        stream.UnMarshal(ref m_bWin);
        stream.UnMarshal(ref m_qwBiaoCheID);
        stream.UnMarshal(ref m_qwRobber);
        stream.UnMarshal(m_oBattleDropInfo);
        return os;
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Four placeholders match the four arguments; the drop info does not appear in the log.
        OBBENOR.CLogProcessor.Instance().LOG_INF("suc {0} iswin {1} bcid {2} robber{3}", m_bSuccess, m_bWin, m_qwBiaoCheID, m_qwRobber);

    }
};
