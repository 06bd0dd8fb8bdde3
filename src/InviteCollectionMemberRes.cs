/*
 * Carries the result code for a collection-member invite, which is ECRC_SUCCESS by default and
 * after Clear.
 */
using OBBENOR;

public class InviteCollectionMemberRes : CData
{
    public ECliRetCode m_eResult;

    public InviteCollectionMemberRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new InviteCollectionMemberRes();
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

        // Enums are written through the concrete stream, so the cast above throws
        // InvalidCastException unless the caller passes a COctetsStream.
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
