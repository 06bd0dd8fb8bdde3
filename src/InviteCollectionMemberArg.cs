/*
 * Carries a single 64-bit member ID as a request argument, set to zero by both the constructor and
 * Clear.
 */
using OBBENOR;

public class InviteCollectionMemberArg : CData
{
    public ulong m_qwMemberID;

    public InviteCollectionMemberArg()
    {
        m_qwMemberID = 0;
    }

    public override void Clear()
    {
        m_qwMemberID = 0;
    }

    public override CData CreateData()
    {
        return new InviteCollectionMemberArg();
    }

    public override CData Clone()
    {
        // Clone writes this object into a new stream and reads it back into a fresh instance from
        // CreateData, so the copy is a separate object.
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal((CData)this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.Marshal(m_qwMemberID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_qwMemberID);

        return os;
    }

}
