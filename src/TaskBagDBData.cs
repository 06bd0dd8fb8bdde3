/*
 * Groups four values: a SortedDictionary from byte to ulong, a SortedDictionary from ushort to
 * TaskDataInfo, a ushort current activity and a byte box-receive value. Marshal and UnMarshal
 * handle them in that field order. Clone round-trips through a fresh COctetsStream, so each nested
 * TaskDataInfo depends on its own matching Marshal and UnMarshal.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class TaskBagDBData : CData
{
    public SortedDictionary<Byte, ulong> m_oTaskFinishState;
    public SortedDictionary<ushort, TaskDataInfo> m_oCurTask;
    public ushort m_wCurActivity;
    public byte m_btBoxReceive;

    public TaskBagDBData()
    {
        m_oTaskFinishState = new SortedDictionary<Byte, ulong>();
        m_oCurTask = new SortedDictionary<ushort, TaskDataInfo>();
        m_wCurActivity = 0;
        m_btBoxReceive = 0;
    }

    public override void Clear()
    {
        m_oTaskFinishState.Clear();
        m_oCurTask.Clear();
        m_wCurActivity = 0;
        m_btBoxReceive = 0;
    }

    public override CData CreateData()
    {
        return new TaskBagDBData();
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

        pos.Marshal(m_oTaskFinishState);

        pos.Marshal(m_oCurTask);

        pos.Marshal(m_wCurActivity);

        pos.Marshal(m_btBoxReceive);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;

        // The dictionaries are filled in place without ref, while the two scalars below need ref
        // so they can be assigned.
        pos.UnMarshal(m_oTaskFinishState);

        pos.UnMarshal(m_oCurTask);

        pos.UnMarshal(ref m_wCurActivity);

        pos.UnMarshal(ref m_btBoxReceive);

        return os;
    }

}
