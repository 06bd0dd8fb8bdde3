/*
 * Wraps a single ulong role ID in a CProtocol message whose type value 522 goes to the base
 * constructor. Clear resets the ID to its constructor value of 0. Clone copies by marshalling into
 * a new stream and unmarshalling into a fresh instance.
 */
using OBBENOR;

public class PtcC2MReq_AcceptApply : CProtocol
{
    public const uint PROTOCOL_TYPE = 522;
    public ulong m_qwRoleID;

    public PtcC2MReq_AcceptApply()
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
        return new PtcC2MReq_AcceptApply();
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
        // The cast throws InvalidCastException when os is any IOctetsStream other than a
        // COctetsStream, so callers must pass that concrete stream.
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
