/*
 * Carries a single 64-bit collection ID as a request argument, reset to zero by the constructor
 * and by Clear.
 */
using OBBENOR;

public class JoinCollectionArg : CData
{
    public ulong m_qwCollectionID;

    public JoinCollectionArg()
    {
        m_qwCollectionID = 0;
    }

    public override void Clear()
    {
        m_qwCollectionID = 0;
    }

    public override CData CreateData()
    {
        return new JoinCollectionArg();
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

        // The whole payload is this one ulong. UnMarshal reads it back with the matching overload,
        // so both methods must change together.
        os.Marshal(m_qwCollectionID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_qwCollectionID);

        return os;
    }

}
