/*
 * Carries a ushort task ID and its new ETaskState, serialised in that order. Process first updates
 * the account's TaskBag and then refreshes four NoticeProcessor notices. Only after that does it
 * post a TaskStateChangeMessage, so both the bag and the notices are updated before the message is
 * queued.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TaskStateChange : CProtocol
{
    public const uint PROTOCOL_TYPE = 190;
    public ushort m_wTaskID;

    public ETaskState m_eTaskState;

    public PtcG2CNtf_TaskStateChange()
        : base(PROTOCOL_TYPE)
    {
        m_wTaskID = 0;
            m_eTaskState = ETaskState.TASK_STATE_NONE;
    }

    public override void Clear()
    {
        m_wTaskID = 0;
            m_eTaskState = ETaskState.TASK_STATE_NONE;
    }

    public override bool IsCanCache() { return true;  }
    public override CData CreateData()
    {
        return new PtcG2CNtf_TaskStateChange();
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

    // The enum follows the ushort on the wire, and UnMarshal reads them back in the same order.
    pos.Marshal(m_eTaskState);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
            
            
        
    pos.UnMarshal(ref m_wTaskID);

    pos.UnMarshal(ref m_eTaskState);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        pCore.Account.TaskBag.OnTaskStateChange(m_wTaskID, m_eTaskState);
        // The same four refreshes, in the same order, also follow a full task-list replacement in
        // PtcG2CNtf_UpdateTaskList.Process.
        pCore.NoticeProcessor.UpdateMainTaskNotice();
        pCore.NoticeProcessor.UpdateDailyTaskNotice();
        pCore.NoticeProcessor.UpdateActivityNotice();
        pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();

        TaskStateChangeMessage msg = new TaskStateChangeMessage(m_wTaskID, m_eTaskState);
        pCore.MessageDispatcher.PostMessage(msg);
    }

}
