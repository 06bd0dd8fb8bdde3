/*
 * Carries the request to accept or decline a collection identified by a 64-bit ID, and the reply
 * holding an ECliRetCode result. Each type writes and reads its fields in the same order through a
 * COctetsStream. Clone duplicates an instance through a serialize-then-deserialize round trip into
 * a fresh object from CreateData.
 */
using System;
using OBBENOR;

public class AnswerCollectionArg : CData
{
    public UInt64 m_qwCollectionID;
    public bool m_bAccept;

    public AnswerCollectionArg()
    {
        m_qwCollectionID = 0;
        m_bAccept = false;
    }

    public override void Clear()
    {
        m_qwCollectionID = 0;
        m_bAccept = false;
    }

    public override CData CreateData()
    {
        return new AnswerCollectionArg();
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
        stream.Marshal(m_qwCollectionID);
        stream.Marshal(m_bAccept);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // The argument must be a COctetsStream; the as-cast gives null for any other stream type,
        // and the first UnMarshal call would then throw.
        COctetsStream stream = os as COctetsStream;
        stream.UnMarshal(ref m_qwCollectionID);
        stream.UnMarshal(ref m_bAccept);
        return os;
    }
}

public class AnswerCollectionRes : CData
{
    public ECliRetCode m_eResult;

    /// <summary>
    /// The result defaults to ECRC_SUCCESS both when built and after Clear, so a reply that was
    /// never filled in reads as success.
    /// </summary>
    public AnswerCollectionRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new AnswerCollectionRes();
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
