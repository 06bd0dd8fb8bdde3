/*
 * Carries a single 64-bit group ID as a request argument, which is zero until it is set and again
 * after Clear.
 */
using OBBENOR;

public class JoinGroupArg : CData
{
    public ulong m_qwGroupID;

    public JoinGroupArg()
    {
        m_qwGroupID = 0;
    }

    public override void Clear()
    {
        m_qwGroupID = 0;
    }

    public override CData CreateData()
    {
        return new JoinGroupArg();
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

        // The payload is this single ulong, and the reader must use the same type to stay in step
        // with this write.
        os.Marshal(m_qwGroupID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_qwGroupID);

        return os;
    }

}
