/*
 * Carries the whole current task set as a SortedDictionary that maps a ushort key to a
 * TaskShowData. Process replaces the TaskBag's current tasks through SetCurTasks. It then runs the
 * same four NoticeProcessor refreshes as the task state handler but posts no dispatcher message.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;
using System.Diagnostics;

public class PtcG2CNtf_UpdateTaskList : CProtocol
{
    public const uint PROTOCOL_TYPE = 466;
    /// <summary>
    /// SortedDictionary enumerates in ascending key order, so keys added as 12, 3, 7 are visited as
    /// 3, 7, 12.
    /// </summary>
    public SortedDictionary<ushort, TaskShowData> m_oCurTask;

    public PtcG2CNtf_UpdateTaskList()
        : base(PROTOCOL_TYPE)
    {
        m_oCurTask = new SortedDictionary<ushort, TaskShowData>();
    }

    public override void Clear()
    {
        m_oCurTask.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateTaskList();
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

        pos.Marshal(m_oCurTask);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;

        // The dictionary is passed without ref, so UnMarshal writes into the instance allocated in
        // the constructor.
        pos.UnMarshal(m_oCurTask);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        pCore.GetAccount().TaskBag.SetCurTasks(m_oCurTask);

        pCore.NoticeProcessor.UpdateMainTaskNotice();
        pCore.NoticeProcessor.UpdateDailyTaskNotice();
        pCore.NoticeProcessor.UpdateActivityNotice();
        pCore.NoticeProcessor.UpdateLimitTimeLevelUpNotice();
    }

}
