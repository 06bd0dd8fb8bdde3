/*
 * Carries the result code for a join-group request, defaulting to ECRC_SUCCESS on construction and
 * after Clear.
 */
using OBBENOR;

public class JoinGroupRes : CData
{
    public ECliRetCode m_eResult;

    public JoinGroupRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new JoinGroupRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal((CData)this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // The result enum is written through the concrete stream. Passing any IOctetsStream that
        // is not a COctetsStream fails at the cast above.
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
