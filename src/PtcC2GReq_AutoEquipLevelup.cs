/*
 * A protocol message that carries only a role ID and passes PROTOCOL_TYPE to the base CProtocol
 * constructor, so every instance is tagged with that type. Marshal writes the ID, UnMarshal reads
 * it back, and Clone copies through a new stream.
 */
using System;

using OBBENOR;

public class PtcC2GReq_AutoEquipLevelup : CProtocol
{
    public UInt32 m_dwRoleID;

    public PtcC2GReq_AutoEquipLevelup()
        : base(PROTOCOL_TYPE)
    {
        m_dwRoleID = 0;
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
    }

    /// <summary>
    /// Returns true for every instance, whatever the role ID.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_AutoEquipLevelup();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cl = CreateData();

        os.Marshal(this);
        os.UnMarshal(cl);
        return cl;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_dwRoleID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwRoleID);
        return os;
    }

    public const UInt32 PROTOCOL_TYPE = 0x1eb;  //491
}
