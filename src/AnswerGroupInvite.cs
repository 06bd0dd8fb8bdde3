/*
 * Pairs the request answering a group invite (a group ID plus an accept flag) with a reply that
 * holds only an ECliRetCode. Marshal and UnMarshal in each class walk the fields in one fixed
 * order. Clone relies on that symmetry to copy an instance by writing it into a new COctetsStream
 * and reading the bytes into a blank object.
 */
using System;
using OBBENOR;

public class AnswerGroupInviteArg : CData
{
    public UInt64 m_qwGroupID;
    public bool m_bAccept;

    /// <summary>
    /// Zero ID and false flag are the defaults both here and in Clear, so a reused object starts
    /// from the same state as a new one.
    /// </summary>
    public AnswerGroupInviteArg()
    {
        m_qwGroupID = 0;
        m_bAccept = false;
    }

    public override void Clear()
    {
        m_qwGroupID = 0;
        m_bAccept = false;
    }

    public override CData CreateData()
    {
        return new AnswerGroupInviteArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_qwGroupID);
        stream.Marshal(m_bAccept);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_qwGroupID);
        stream.UnMarshal(ref m_bAccept);
        return os;
    }
}

public class AnswerGroupInviteRes : CData
{
    public ECliRetCode m_eResult;

    public AnswerGroupInviteRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new AnswerGroupInviteRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Only the enum result goes on the wire for this reply.
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_eResult);
        return os;
    }
}
