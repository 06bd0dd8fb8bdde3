/*
 * A client request under protocol type 368 that carries a BiaoChe ID, a robber ID and a robber
 * index. The wire order is BiaoChe ID, robber, then index, and UnMarshal reads them back in that
 * same order. The two UInt64 fields could be swapped without any type error, so the order in
 * Marshal and UnMarshal has to be kept in step by hand.
 */
using System;

public class PtcC2GReq_StartRevenge: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 368;

    public UInt64 m_qwBiaoCheID;
    public UInt64 m_qwRobber;
    public Int32 m_nRobberIndex;

    public PtcC2GReq_StartRevenge ()
        : base(PROTOCOL_TYPE)
    {
        m_qwBiaoCheID = 0;
        m_qwRobber = 0;
        // The constructor and Clear both zero all three fields, so a reused instance carries no
        // earlier IDs or index.
        m_nRobberIndex = 0;
    }

    public override void Clear()
    {
        m_qwBiaoCheID = 0;
        m_qwRobber = 0;
        m_nRobberIndex = 0;
    }

    public override bool IsCanCache()
    {
        return true;

    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_StartRevenge ();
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
        stream.Marshal(m_qwRobber);
        stream.Marshal(m_nRobberIndex);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwBiaoCheID);
        stream.UnMarshal(ref m_qwRobber);
        stream.UnMarshal(ref m_nRobberIndex);
        return os;
    }
};
