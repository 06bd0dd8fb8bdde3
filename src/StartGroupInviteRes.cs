/*
 * Holds one ECliRetCode result as a CData payload. It is serialized through a COctetsStream, and
 * Clone copies it by a marshal and unmarshal round trip.
 */
using OBBENOR;
using GameCore;

public class StartGroupInviteRes : CData
{
    public ECliRetCode m_eResult;               

    public StartGroupInviteRes()
    {
        // The default is ECRC_SUCCESS, and Clear restores it, so an unread object reports success.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new StartGroupInviteRes();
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
        UnMarshalStream.UnMarshal(ref this.m_eResult);
        return os;
    }
}
