/*
 * Holds one invitee ID as a ulong in a CData payload, written and read through a COctetsStream.
 * Clone copies the payload by a marshal and unmarshal round trip into a new instance.
 */
using OBBENOR;
using GameCore;

public class StartGroupInviteArg : CData
{
    public ulong m_qwInviteeID;             

    public StartGroupInviteArg()
    {
        m_qwInviteeID = 0;
    }

    public override void Clear()
    {
        m_qwInviteeID = 0;
    }

    public override CData CreateData()
    {
        return new StartGroupInviteArg();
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
        MarshalStream.Marshal(this.m_qwInviteeID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_qwInviteeID);
        return os;
    }
}
