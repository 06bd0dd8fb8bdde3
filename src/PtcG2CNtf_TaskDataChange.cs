/*
 * Holds a ushort task ID and a TaskShowData, serialised with the ID first and then the nested
 * object's own three fields. Process casts the callback to CCore and passes both values to the
 * account's TaskBag. It then posts a TaskDataChangeMessage carrying the same values, so the bag is
 * already updated when the message is queued.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TaskDataChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 189;
    public ushort m_wTaskID;

    public TaskShowData m_oTaskData;

    public PtcG2CNtf_TaskDataChange()
        : base(PROTOCOL_TYPE)
    {
        m_wTaskID = 0;
            m_oTaskData = new TaskShowData();
    }

    public override void Clear()
    {
        m_wTaskID = 0;
            // Clear resets the existing TaskShowData in place instead of allocating a new one.
            m_oTaskData.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_TaskDataChange();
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
            
            
            
        
    pos.Marshal(m_wTaskID);

    pos.Marshal(m_oTaskData);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
            
            
        
    pos.UnMarshal(ref m_wTaskID);

    // The nested object is passed without ref, so UnMarshal fills the TaskShowData allocated in
    // the constructor.
    pos.UnMarshal(m_oTaskData);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        pCore.Account.TaskBag.OnTaskDataChange(m_wTaskID, m_oTaskData);

        TaskDataChangeMessage msg = new TaskDataChangeMessage(m_wTaskID, m_oTaskData);
        pCore.MessageDispatcher.PostMessage(msg);
    }

}
