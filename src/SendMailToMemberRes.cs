/*
 * Holds one ECliRetCode result as a CData payload. It is serialized through a COctetsStream, and
 * Clone copies it by a marshal and unmarshal round trip.
 */
using OBBENOR;
using GameCore;

public class SendMailToMemberRes : CData
{
    public ECliRetCode m_eResult;               

    public SendMailToMemberRes()
    {
        // Starts at ECRC_SUCCESS, and Clear returns it there, so a fresh or cleared object reads
        // as success until a value is read in.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new SendMailToMemberRes();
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
        MarshalStream.Marshal(this.m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        // Reads by ref into the enum field, replacing the success default.
        UnMarshalStream.UnMarshal(ref this.m_eResult);
        return os;
    }
}
