/*
 * A client request under protocol type 152 that names a BiaoChe ID and a robber, both unsigned
 * 64-bit. Marshal writes the BiaoChe ID first and the robber second, and UnMarshal must read them
 * in the same order. Both fields have the same type, so swapping the order on either side would
 * silently exchange the two values.
 */
using System;

public class PtcC2GReq_GetRevengeTeam: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 152;
    public UInt64 m_qwBiaoCheID;
    public UInt64 m_qwRobber;

    public PtcC2GReq_GetRevengeTeam()
        : base(PROTOCOL_TYPE)
    {
        m_qwBiaoCheID = 0;
        m_qwRobber = 0;
    }

    public override void Clear()
    {
        // Clear resets both IDs to zero, the same state the constructor leaves.
        m_qwBiaoCheID = 0;
        m_qwRobber = 0;
    }

    public override bool IsCanCache()
    {
        return true;

    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_GetRevengeTeam();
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

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwBiaoCheID);
        stream.UnMarshal(ref m_qwRobber);

        return os;
    }
};
