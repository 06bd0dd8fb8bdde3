/*
 * A client request under protocol type 373 that carries a BiaoChe's 64-bit ID and a signed 32-bit
 * event index. Marshal and UnMarshal handle the ID before the index. Clone depends on that shared
 * order to rebuild a copy through a fresh COctetsStream.
 */
using System;

public class PtcC2GReq_PickHuBiaoEvent: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 373;

    public UInt64 m_qwBiaoCheID;
    /// <summary>
    /// Zero after construction or Clear, so an index that was never set is sent as 0 and cannot be
    /// told apart from an explicit 0.
    /// </summary>
    public Int32 m_nEventIndex;

    public PtcC2GReq_PickHuBiaoEvent()
        : base(PROTOCOL_TYPE)
    {
        m_qwBiaoCheID = 0;
        m_nEventIndex = 0;

    }

    public override void Clear()
    {
        m_qwBiaoCheID = 0;
        m_nEventIndex = 0;
    }

    public override bool IsCanCache()
    {
        return true;

    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_PickHuBiaoEvent();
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
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwBiaoCheID);
        stream.UnMarshal(ref m_nEventIndex);

        return os;
    }
};
