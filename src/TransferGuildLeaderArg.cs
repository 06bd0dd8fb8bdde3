/*
 * Holds one target ID as a ulong in a CData payload, written and read through a COctetsStream.
 * Clone copies the payload by a marshal and unmarshal round trip into a new instance.
 */
using OBBENOR;
using GameCore;

public class TransferGuildLeaderArg : CData
{
    public ulong m_qwTargetID;              

    public TransferGuildLeaderArg()
    {
        m_qwTargetID = 0;
    }

    public override void Clear()
    {
        m_qwTargetID = 0;
    }

    public override CData CreateData()
    {
        return new TransferGuildLeaderArg();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        // The ulong is the only field, so the payload is just this one value.
        MarshalStream.Marshal(this.m_qwTargetID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_qwTargetID);
        return os;
    }
}
