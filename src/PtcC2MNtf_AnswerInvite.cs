/*
 * Carries a ulong inviter role ID and an EInviteRes result, which start as 0 and EINVITE_ACCEPT.
 * Marshal and UnMarshal handle the two in that order. Clone writes this instance to a fresh
 * COctetsStream and reads it back into a new instance from CreateData, so the copy is correct only
 * while both methods keep the same field order.
 */
using OBBENOR;

public class PtcC2MNtf_AnswerInvite : CProtocol
{
    public const uint PROTOCOL_TYPE = 254;
    public ulong m_qwInviterRoleID;

    public EInviteRes m_eResult;

    public PtcC2MNtf_AnswerInvite()
        : base(PROTOCOL_TYPE)
    {
        m_qwInviterRoleID = 0;
            m_eResult = EInviteRes.EINVITE_ACCEPT;
    }

    public override void Clear()
    {
        m_qwInviterRoleID = 0;
            m_eResult = EInviteRes.EINVITE_ACCEPT;
    }

    public override bool IsCanCache() { return true;  }
    public override CData CreateData()
    {
        return new PtcC2MNtf_AnswerInvite();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
            
            
        
    pos.Marshal(m_qwInviterRoleID);

    // The result is written after the role ID. UnMarshal must read it in the same position, or
    // both fields are read from the wrong bytes.
    pos.Marshal(m_eResult);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
            
            
        
    pos.UnMarshal(ref m_qwInviterRoleID);

    pos.UnMarshal(ref m_eResult);

        return os;
    }

}
