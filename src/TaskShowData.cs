/*
 * Holds a task's ETaskState and two uint counts, m_dwCurCount and m_dwCountReq, serialised in that
 * order. PtcG2CNtf_UpdateTaskList uses it as its dictionary value type, and
 * PtcG2CNtf_TaskDataChange uses it as its payload.
 */
using OBBENOR;

public class TaskShowData : CData
{
    public ETaskState m_eTaskState;
    public uint m_dwCurCount;
    public uint m_dwCountReq;

    public TaskShowData()
    {
        m_eTaskState = ETaskState.TASK_STATE_NONE;
        m_dwCurCount = 0;
        m_dwCountReq = 0;
    }

    public override void Clear()
    {
        m_eTaskState = ETaskState.TASK_STATE_NONE;
        m_dwCurCount = 0;
        m_dwCountReq = 0;
    }

    public override CData CreateData()
    {
        return new TaskShowData();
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

        // UnMarshal reads these three fields back in the same order, and Clone depends on that
        // match.
        pos.Marshal(m_eTaskState);

        pos.Marshal(m_dwCurCount);

        pos.Marshal(m_dwCountReq);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;

        pos.UnMarshal(ref m_eTaskState);

        pos.UnMarshal(ref m_dwCurCount);

        pos.UnMarshal(ref m_dwCountReq);

        return os;
    }

}
