/*
 * Wraps a single ECliRetCode result for a fight answer. Both construction and Clear set it to
 * ECRC_SUCCESS, so a fresh or reset instance reports success until a value is read in.
 */
using OBBENOR;

public class AnswerFightRes: CData
{
    public ECliRetCode m_eResult;

    public AnswerFightRes()
	{
        m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new AnswerFightRes();
    }

    /// <summary>
    /// Copies by writing this object to a new stream and reading it into a new instance from
    /// CreateData.
    /// </summary>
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

        cos.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_eResult);
        return os;
    }
}
