/*
 * Has the same single-ulong layout as PtcC2MReq_AcceptApply but passes type value 246 to the base.
 * Marshal writes the role ID, UnMarshal reads it back, and Clone chains the two.
 */
using OBBENOR;

public class PtcC2MReq_ChangeTeamLeader : CProtocol
{
    public const uint PROTOCOL_TYPE = 246;
    public ulong m_qwRoleID;

    public PtcC2MReq_ChangeTeamLeader()
        : base(PROTOCOL_TYPE)
    {
        m_qwRoleID = 0;
            }

    public override void Clear()
    {
        m_qwRoleID = 0;
            }

    public override bool IsCanCache() { return true;  }
    public override CData CreateData()
    {
        return new PtcC2MReq_ChangeTeamLeader();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        // Marshal must run before UnMarshal, because the new instance is filled only from the
        // bytes this instance has just written.
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
            
            
        
    pos.Marshal(m_qwRoleID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
            
            
        
    pos.UnMarshal(ref m_qwRoleID);

        return os;
    }

}
