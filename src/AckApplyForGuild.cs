/*
 * Defines the request and reply pair for answering a guild application: the request carries an
 * account ID and an accept flag, and the reply carries a single ECliRetCode. Both types serialize
 * their fields in declaration order through COctetsStream. Clone on each copies an instance by
 * marshalling it into a new stream and unmarshalling into a blank object from CreateData.
 */
using System;
using OBBENOR;

public class AckApplyForGuildArg : CData
{
    public UInt64 m_qwAccountID;
    public bool m_bAccept;

    public AckApplyForGuildArg()
    {
        m_qwAccountID = 0;
        m_bAccept = false;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_bAccept = false;
    }

    public override CData CreateData()
    {
        return new AckApplyForGuildArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        // Clone depends on CreateData returning the same concrete type, since the bytes written
        // here are read back by that object's UnMarshal.
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_qwAccountID);
        stream.Marshal(m_bAccept);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_qwAccountID);
        // m_bAccept comes after m_qwAccountID on both sides; changing the order in one method
        // without the other breaks the wire layout.
        stream.UnMarshal(ref m_bAccept);
        return os;
    }
}

public class AckApplyForGuildRes : CData
{
    public ECliRetCode m_eResult;

    public AckApplyForGuildRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new AckApplyForGuildRes();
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
