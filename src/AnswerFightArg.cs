/*
 * Carries a target account ID and an accept flag for answering a fight. Marshal writes the 64-bit
 * ID followed by the bool, UnMarshal reads them back in that order, and Clone copies by
 * round-tripping through a new stream.
 */
using System;

using OBBENOR;

public class AnswerFightArg : CData
{
    public UInt64 m_qwTargetID;
    public bool m_bAccept;

    public AnswerFightArg()
	{
        m_qwTargetID = 0;
        m_bAccept = false;
	}

    public override void Clear()
    {
        m_qwTargetID = 0;
        m_bAccept = false;
    }

    public override CData CreateData()
    {
        return new AnswerFightArg();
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
        // The cast throws InvalidCastException if a different IOctetsStream implementation is
        // passed.
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_qwTargetID);
        cos.Marshal(m_bAccept);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_qwTargetID);
        cos.UnMarshal(ref m_bAccept);
        return os;
    }
}
