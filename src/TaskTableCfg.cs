/*
 * Holds one task's table configuration in 27 fields. They cover the ID, name, type, level and
 * campaign requirements, prerequisite task IDs, a finish condition with two parameters, map and
 * gate values, amounts and item IDs, a description, a link type with two parameters, and an
 * activity value. Marshal and UnMarshal walk all 27 in declaration order, and Clone round-trips
 * through a fresh COctetsStream on that basis. Strings start and reset to string.Empty rather than
 * null.
 */
using System.Collections.Generic;
using OBBENOR;

public class TaskTableCfg : CData
{
    public ushort m_wTaskID;
    public string m_strTaskName;
    public ETaskType m_eTaskType;
    public ushort m_wLevelReq;
    public ushort m_wCampaignID;
    /// <summary>
    /// The list is created once. Clear empties it in place and UnMarshal fills that same instance.
    /// </summary>
    public List<ushort> m_oPreTasks;
    public ETaskFinishType m_eFinishCondition;
    public uint m_dwFinishParam1;
    public uint m_dwFinishParam2;
    /// <summary>
    /// This value is kept as a string and is not parsed anywhere in this class.
    /// </summary>
    public string m_strTimeToComplete;
    public ushort m_wMapIDToShow;
    public ushort m_wMapIDToFight;
    public uint m_dwGateModel;
    public uint m_dwGateIconID;
    public uint m_dwExp;
    /// <summary>
    /// m_nGold and m_nYuanBao are signed int while the other numeric fields are unsigned, so only
    /// these two can hold negative values.
    /// </summary>
    public int m_nGold;
    public int m_nYuanBao;
    public ushort m_wTiLi;
    public uint m_dwItemID;
    public ushort m_wItemCount;
    public uint m_dwRefreshID;
    public uint m_dwTaskIconID;
    public string m_strDescription;
    public ETaskLinkType m_eTaskLinkType;
    public uint m_dwTaskLinkPara1;
    public uint m_dwTaskLinkPara2;
    public ushort m_wActivity;

    public TaskTableCfg()
    {
        m_wTaskID = 0;
        // Using string.Empty means a freshly built or cleared instance never hands a null string
        // to Marshal.
        m_strTaskName = string.Empty;
        m_eTaskType = ETaskType.TASK_TYPE_NONE;
        m_wLevelReq = 0;
        m_wCampaignID = 0;
        m_oPreTasks = new List<ushort>();
        m_eFinishCondition = ETaskFinishType.TASK_FINISH_NONE;
        m_dwFinishParam1 = 0;
        m_dwFinishParam2 = 0;
        m_strTimeToComplete = string.Empty;
        m_wMapIDToShow = 0;
        m_wMapIDToFight = 0;
        m_dwGateModel = 0;
        m_dwGateIconID = 0;
        m_dwExp = 0;
        m_nGold = 0;
        m_nYuanBao = 0;
        m_wTiLi = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_dwRefreshID = 0;
        m_dwTaskIconID = 0;
        m_strDescription = string.Empty;
        m_eTaskLinkType = ETaskLinkType.TASKLINK_TYPE_NONE;
        m_dwTaskLinkPara1 = 0;
        m_dwTaskLinkPara2 = 0;
        m_wActivity = 0;
    }

    public override void Clear()
    {
        m_wTaskID = 0;
        m_strTaskName = string.Empty;
        m_eTaskType = ETaskType.TASK_TYPE_NONE;
        m_wLevelReq = 0;
        m_wCampaignID = 0;
        m_oPreTasks.Clear();
        m_eFinishCondition = ETaskFinishType.TASK_FINISH_NONE;
        m_dwFinishParam1 = 0;
        m_dwFinishParam2 = 0;
        m_strTimeToComplete = string.Empty;
        m_wMapIDToShow = 0;
        m_wMapIDToFight = 0;
        m_dwGateModel = 0;
        m_dwGateIconID = 0;
        m_dwExp = 0;
        m_nGold = 0;
        m_nYuanBao = 0;
        m_wTiLi = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_dwRefreshID = 0;
        m_dwTaskIconID = 0;
        m_strDescription = string.Empty;
        m_eTaskLinkType = ETaskLinkType.TASKLINK_TYPE_NONE;
        m_dwTaskLinkPara1 = 0;
        m_dwTaskLinkPara2 = 0;
        m_wActivity = 0;
    }

    public override CData CreateData()
    {
        return new TaskTableCfg();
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

        pos.Marshal(m_strTaskName);

        pos.Marshal(m_eTaskType);

        pos.Marshal(m_wLevelReq);

        pos.Marshal(m_wCampaignID);

        // The list goes sixth, between the campaign ID and the finish condition. UnMarshal reads
        // it at the same point, without ref, into the existing list.
        pos.Marshal(m_oPreTasks);

        pos.Marshal(m_eFinishCondition);

        pos.Marshal(m_dwFinishParam1);

        pos.Marshal(m_dwFinishParam2);

        pos.Marshal(m_strTimeToComplete);

        pos.Marshal(m_wMapIDToShow);

        pos.Marshal(m_wMapIDToFight);

        pos.Marshal(m_dwGateModel);

        pos.Marshal(m_dwGateIconID);

        pos.Marshal(m_dwExp);

        pos.Marshal(m_nGold);

        pos.Marshal(m_nYuanBao);

        pos.Marshal(m_wTiLi);

        pos.Marshal(m_dwItemID);

        pos.Marshal(m_wItemCount);

        pos.Marshal(m_dwRefreshID);

        pos.Marshal(m_dwTaskIconID);

        // The strings sit at field positions 2, 10 and 23, and this is the last of them.
        pos.Marshal(m_strDescription);

        pos.Marshal(m_eTaskLinkType);

        pos.Marshal(m_dwTaskLinkPara1);

        pos.Marshal(m_dwTaskLinkPara2);

        pos.Marshal(m_wActivity);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;
            
        // Reads follow Marshal's order exactly. Adding a field means inserting it at the same
        // position in both methods, as well as in the constructor and Clear.
        pos.UnMarshal(ref m_wTaskID);

        pos.UnMarshal(ref m_strTaskName);

        pos.UnMarshal(ref m_eTaskType);

        pos.UnMarshal(ref m_wLevelReq);

        pos.UnMarshal(ref m_wCampaignID);

        pos.UnMarshal(m_oPreTasks);

        pos.UnMarshal(ref m_eFinishCondition);

        pos.UnMarshal(ref m_dwFinishParam1);

        pos.UnMarshal(ref m_dwFinishParam2);

        pos.UnMarshal(ref m_strTimeToComplete);

        pos.UnMarshal(ref m_wMapIDToShow);

        pos.UnMarshal(ref m_wMapIDToFight);

        pos.UnMarshal(ref m_dwGateModel);

        pos.UnMarshal(ref m_dwGateIconID);

        pos.UnMarshal(ref m_dwExp);

        pos.UnMarshal(ref m_nGold);

        pos.UnMarshal(ref m_nYuanBao);

        pos.UnMarshal(ref m_wTiLi);

        pos.UnMarshal(ref m_dwItemID);

        pos.UnMarshal(ref m_wItemCount);

        pos.UnMarshal(ref m_dwRefreshID);

        pos.UnMarshal(ref m_dwTaskIconID);

        pos.UnMarshal(ref m_strDescription);

        pos.UnMarshal(ref m_eTaskLinkType);

        pos.UnMarshal(ref m_dwTaskLinkPara1);

        pos.UnMarshal(ref m_dwTaskLinkPara2);

        pos.UnMarshal(ref m_wActivity);

        return os;
    }

}
