/*
 * Holds one task's record: an ETaskState, a UInt32 refresh time, seventeen ushort counters and two
 * ushort-to-ushort SortedDictionaries. Marshal and UnMarshal walk the same 21 fields in one fixed
 * order, with the two dictionaries between the fifth and sixth counters. Clone depends on that
 * match, because it writes to a fresh stream and reads back into a new instance. Clear returns
 * every field to its constructor value and empties both dictionaries in place.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class TaskDataInfo : CData
{
    public ETaskState m_eState;
    public UInt32 m_dwLastRefreshTime;
    /// <summary>
    /// Each counter is a ushort, so it holds only values from 0 to 65535.
    /// </summary>
    public ushort m_wDrawCardCount;
    public ushort m_wBuyGoldCount;
    public ushort m_wStrengthenEquipCount;
    public ushort m_wUpgradeSkillCount;
    public ushort m_wArenaFightCount;
    /// <summary>
    /// Both maps pair a ushort key with a ushort value, and being SortedDictionary they enumerate
    /// in ascending key order.
    /// </summary>
    public SortedDictionary<ushort, ushort> m_oPassGateCount;
    public SortedDictionary<ushort, ushort> m_oFinishActivityCount;
    public ushort m_wBuyTiliCount;
    public ushort m_wRefiningEquipCount;
    public ushort m_wJieBiaoCount;
    public ushort m_wHuBiaoHoursCount;
    public ushort m_wWuShuangCount;
    public ushort m_wZhengBaCount;
    public ushort m_wTaoHuaCount;
    public ushort m_wEnChouCount;
    public ushort m_wDianJinCount;
    public ushort m_wEnchantCount;
    public ushort m_wHundredsTowersCount;
    public ushort m_wOnlineArenaCount;

    public TaskDataInfo()
    {
        m_eState = ETaskState.TASK_STATE_NONE;
        m_dwLastRefreshTime = 0;
        m_wDrawCardCount = 0;
        m_wBuyGoldCount = 0;
        m_wStrengthenEquipCount = 0;
        m_wUpgradeSkillCount = 0;
        m_wArenaFightCount = 0;
        // The dictionaries are allocated only here. Clear and UnMarshal reuse them, so any
        // reference taken to them stays tied to this instance.
        m_oPassGateCount = new SortedDictionary<ushort, ushort>();
        m_oFinishActivityCount = new SortedDictionary<ushort, ushort>();
        m_wBuyTiliCount = 0;
        m_wRefiningEquipCount = 0;
        m_wJieBiaoCount = 0;
        m_wHuBiaoHoursCount = 0;
        m_wWuShuangCount = 0;
        m_wZhengBaCount = 0;
        m_wTaoHuaCount = 0;
        m_wEnChouCount = 0;
        m_wDianJinCount = 0;
        m_wEnchantCount = 0;
        m_wHundredsTowersCount = 0;
        m_wOnlineArenaCount = 0;
    }

    public override void Clear()
    {
        m_eState = ETaskState.TASK_STATE_NONE;
        m_dwLastRefreshTime = 0;
        m_wDrawCardCount = 0;
        m_wBuyGoldCount = 0;
        m_wStrengthenEquipCount = 0;
        m_wUpgradeSkillCount = 0;
        m_wArenaFightCount = 0;
        m_oPassGateCount.Clear();
        m_oFinishActivityCount.Clear();
        m_wBuyTiliCount = 0;
        m_wRefiningEquipCount = 0;
        m_wJieBiaoCount = 0;
        m_wHuBiaoHoursCount = 0;
        m_wWuShuangCount = 0;
        m_wZhengBaCount = 0;
        m_wTaoHuaCount = 0;
        m_wEnChouCount = 0;
        m_wDianJinCount = 0;
        m_wEnchantCount = 0;
        m_wHundredsTowersCount = 0;
        m_wOnlineArenaCount = 0;
    }

    public override CData CreateData()
    {
        return new TaskDataInfo();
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

        // Wire order is the state, the refresh time, the five counters from draw card to arena
        // fight, both maps, and then the twelve counters from m_wBuyTiliCount to
        // m_wOnlineArenaCount. A new field must go in at the same position in UnMarshal, or every
        // later field is read from the wrong bytes.
        pos.Marshal(m_eState);

        pos.Marshal(m_dwLastRefreshTime);

        pos.Marshal(m_wDrawCardCount);

        pos.Marshal(m_wBuyGoldCount);

        pos.Marshal(m_wStrengthenEquipCount);

        pos.Marshal(m_wUpgradeSkillCount);

        pos.Marshal(m_wArenaFightCount);

        pos.Marshal(m_oPassGateCount);

        pos.Marshal(m_oFinishActivityCount);

        pos.Marshal(m_wBuyTiliCount);

        pos.Marshal(m_wRefiningEquipCount);

        pos.Marshal(m_wJieBiaoCount);

        pos.Marshal(m_wHuBiaoHoursCount);

        pos.Marshal(m_wWuShuangCount);

        pos.Marshal(m_wZhengBaCount);

        pos.Marshal(m_wTaoHuaCount);

        pos.Marshal(m_wEnChouCount);

        pos.Marshal(m_wDianJinCount);

        pos.Marshal(m_wEnchantCount);

        pos.Marshal(m_wHundredsTowersCount);

        pos.Marshal(m_wOnlineArenaCount);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pos = (COctetsStream)os;

        pos.UnMarshal(ref m_eState);

        pos.UnMarshal(ref m_dwLastRefreshTime);

        pos.UnMarshal(ref m_wDrawCardCount);

        pos.UnMarshal(ref m_wBuyGoldCount);

        pos.UnMarshal(ref m_wStrengthenEquipCount);

        pos.UnMarshal(ref m_wUpgradeSkillCount);

        pos.UnMarshal(ref m_wArenaFightCount);

        // The maps are filled without ref, into the dictionaries this instance already owns, in
        // the same position Marshal wrote them.
        pos.UnMarshal(m_oPassGateCount);

        pos.UnMarshal(m_oFinishActivityCount);

        pos.UnMarshal(ref m_wBuyTiliCount);

        pos.UnMarshal(ref m_wRefiningEquipCount);

        pos.UnMarshal(ref m_wJieBiaoCount);

        pos.UnMarshal(ref m_wHuBiaoHoursCount);

        pos.UnMarshal(ref m_wWuShuangCount);

        pos.UnMarshal(ref m_wZhengBaCount);

        pos.UnMarshal(ref m_wTaoHuaCount);

        pos.UnMarshal(ref m_wEnChouCount);

        pos.UnMarshal(ref m_wDianJinCount);

        pos.UnMarshal(ref m_wEnchantCount);

        pos.UnMarshal(ref m_wHundredsTowersCount);

        // This is the last field read, and it must stay last to match Marshal.
        pos.UnMarshal(ref m_wOnlineArenaCount);

        return os;
    }

}
